// Stand-in for the Android plugin's rate dialog: a device's dialog, not drawn. It stays open on
// its own GameObject until answer() is called, which dispatches "complete" with the answer (an
// AndroidDialogResult) and closes it.
using UnityEngine;
using UnionAssets.FLE;

public class AndroidRateUsPopUp : EventDispatcher {
	public string[] texts;

	public static AndroidRateUsPopUp Create(string t0, string t1, string t2, string t3, string t4, string t5) {
		var popup = new GameObject("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp>();
		popup.texts = new string[] { t0, t1, t2, t3, t4, t5 };
		return popup;
	}

	public void answer(object result) {
		dispatch("complete", result);
		Destroy(gameObject);
	}
}
