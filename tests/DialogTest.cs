/*
 * Opens the yes/cancel dialog, the alert and update pop-ups and the dialog click event, and checks
 * what they show or log.
 */
using UnityEngine;
using Xunit;

public class DialogTest : GameTest {

	[Fact]
	public void YesCancelDialogShowsItsTextsAndRoutesItsButtons() {
		Start();
		MenuController.showYesCancelDialog(GameObject.Find("ActiveAll"), "Active", "Sure?", "Yes", "No");
		Assert.Equal("Sure? Yes No", Text("YesCancelDesc") + " " + Text("YesLabel") + " " + Text("NoLabel"));
		// Yes runs the Active call on the ActiveAll object passed in, which shows its hidden
		// panel, and cancel closes the dialog.
		Do("send YesButton OnClick");
		Assert.NotNull(GameObject.Find("HiddenPanel"));
		Do("send CancelButton OnClick");
		Assert.Null(GameObject.Find("YesCancelDialog"));
	}

	[Fact]
	public void PopUpsShowTheAlertAndTheUpdateAndClose() {
		Start();
		MenuController.ShowPopUP("Hi");
		MenuController.ShowUpdatePopUp();
		Assert.Contains("[Alert] : Hi [OK]", Out);
		Assert.NotNull(GameObject.Find("UpdatePopUp"));
		MenuController menu = MenuController.GetInstance();
		// Both flags are set by hand so that ClosePopUp has something to clear.
		menu.ui_POPUP.SetActive(true);
		menu._isPopUp = true;
		MenuController.ClosePopUp();
		Assert.False(menu._isPopUp || menu.ui_POPUP.activeSelf);
	}

	[Fact]
	public void DialogClickReachesSubscribersAndNeedsNone() {
		Start();
		// This first click comes before any subscriber exists, and the final check shows it raised
		// no exception.
		Do("send DialogController OnDialogClick ok");
		string clicked = null;
		DialogController.OnDialogClicked += m => clicked = m;
		Do("send DialogController OnDialogClick ok");
		Assert.Equal("ok", clicked);
		Assert.DoesNotContain("Exception", Out);
	}
}
