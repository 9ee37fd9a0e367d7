// Stand-in for the Android plugin's rate dialog: a device's dialog, not drawn. It stays open on
// its own GameObject until answer() is called, which dispatches "complete" with the answer (an
// AndroidDialogResult) and closes it.
using UnityEngine;
using UnionAssets.FLE;

public class AndroidRateUsPopUp : EventDispatcher {
	public static AndroidRateUsPopUp Create(string t0, string t1, string t2, string t3, string t4, string t5) {
		return new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
	}

	public void answer(object result) {
		dispatch("complete", result);
		Destroy(gameObject);
	}
}
