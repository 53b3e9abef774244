/*
 * Tests PopupManager on its own, with a bare OK popup prefab registered through Engine.Asset
 * instead of a full scene. Each popup shown is placed further toward the camera than the one
 * before, keeps its message and callback target, and is destroyed at the end of the frame when
 * removed. isPopupActive reports whether any popup is still on the stack, and a cleared manager
 * places the next popup where the first one went.
 */
using UnityEngine;
using Xunit;

public class PopupManagerTests : GameTest
{
	[Fact]
	public void PopupsStackInFrontOfEachOtherAndLeaveOneByOne()
	{
		PopupManager manager = new GameObject("PopupManager").AddComponent<PopupManager>();
		manager.okPopupPrefab = Engine.Asset(new GameObject("OkPopup", typeof(OkPopup)));
		GameObject target = new GameObject("Target");

		GameObject first = manager.showOkPopup("first", "onClosed", target);
		GameObject second = manager.showOkPopup("second", "onClosed", target);

		// The first popup is placed at z −4 and each one after it 2 units nearer the camera, so
		// the second is at −6.
		Assert.Equal(-4f, first.transform.position.z);
		Assert.Equal(-6f, second.transform.position.z);
		Assert.Equal("first", first.GetComponent<OkPopup>().message);
		Assert.Same(target, second.GetComponent<OkPopup>().callbackTarget);
		Assert.True(PopupManager.isPopupActive());

		manager.removePopup(first);
		// A removed popup is only destroyed at the end of the frame, so one step is needed before
		// it compares equal to null.
		Engine.Step();
		Assert.True(first == null);
		Assert.True(PopupManager.isPopupActive());

		// Removing the last popup makes isPopupActive false at once, without a step.
		manager.removePopup(second);
		Assert.False(PopupManager.isPopupActive());
	}

	[Fact]
	public void ClearingRemovesEveryPopupAtTheEndOfTheFrame()
	{
		PopupManager manager = new GameObject("PopupManager").AddComponent<PopupManager>();
		manager.okPopupPrefab = Engine.Asset(new GameObject("OkPopup", typeof(OkPopup)));
		GameObject popup = manager.showOkPopup("one", null, null);
		manager.showOkPopup("two", null, null);

		manager.clearPopups();

		// Clearing empties the stack at once, while the objects stay until the frame ends.
		Assert.False(PopupManager.isPopupActive());
		Assert.True(popup != null);
		Engine.Step();
		Assert.True(popup == null);
		// After clearing, the next popup starts again at the first position, −4.
		Assert.Equal(-4f, manager.showOkPopup("three", null, null).transform.position.z);
	}
}
