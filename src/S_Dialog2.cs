/*
 * Placeholder dialog: Start adds one test line for Bart with action 0, and Update is overridden to
 * do nothing.
 */
using UnityEngine;

public class S_Dialog2 : S_Dialog {
	private int[] localSavepointDialog = {0,10};

	protected override void Start () {
		base.Start();

		savepointDialg=localSavepointDialog;

		dialog.dialogText="TEST_Dialog2";
		dialog.hero=e_heroTypes.BART;
		dialog.actionNum=0;
		dialogList.Add(dialog);
}

	protected override void Update () {
	}
}
