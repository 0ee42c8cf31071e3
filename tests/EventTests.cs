/*
 * Three tests, each on its own fresh launch taken to the menu, tap through the event popups and a
 * gift alert, the run info list and a pet guide link, and check the camera's post-effects by
 * counting blits over a tenth of a second of game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu's events, notices, guides and the camera's post-effects.</summary>
public class EventTests
{
	[Fact]
	public void EventRewardItsPictureNoticeNotTodayAndTheGiftAlertAnswered()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("popupEventsViewer/btnCloseCancel");
				game.Tap("btnOpenEvent");
				game.Tap("distanceSlots1/btnSelect");
				game.Wait(2);
				GameServer.Request reward = game.Last("ToS_EVENT");
				Assert.Equal("EVT_RUN_DISTANCE", (string)reward.Fields["eventCode"]);
				Assert.Equal(2, (int)reward.Fields["eventValue"]);
				game.Tap("btnImageNottoday");
				game.Wait(1);
				Assert.Equal("0:,1:event_reward.png", (string)game.Last("ToS_DONOTSEE_TODAY").Fields["popupId"]);
				game.Tap("btnImageOK");
				game.Wait(1);
				Assert.Contains("Friend A님이", game.Shown("defaultPanel/lblContent"));
				game.Tap("defaultPanel/btnOk");
				game.Wait(2);
				Assert.Equal("100000002:GIFT", (string)game.Last("ToS_SYSTEMALERT").Fields["systemAlertCode"]);
				Phone.Kakao.SentMessage thanks = Assert.Single(Phone.Kakao.sentMessages);
				Assert.Equal("100000002", thanks.receiver);
				Assert.Equal("giftthanks", thanks.state);
			}
		});
	}

	[Fact]
	public void RunInfoListsAndGuideLinksOpen()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				game.Tap("btnRunInfo");
				Assert.Contains("가속보드", game.Shown("slotObj(Clone)/lblComment"));
				game.Tap("popupRuninfo/btnCloseCancel");
				game.Tap("btnChangePet");
				game.Wait(1);
				game.Tap("popupChangePet/btnGuidePET");
				Assert.Contains("http://images.example/guide/pet.html", Application.openedURLs);
			}
		});
	}

	[Fact]
	public void TheGameCamerasPostEffectsBlitEachFrameWithTheirValues()
	{
		Fresh.Run(() =>
		{
			using (GameRun game = new GameRun().ToMenu())
			{
				int before = Graphics.blitCount;
				game.Wait(0.1f);
				// The frames run in a tenth of a second: at a deltaTime of 1/60 that is
				// Math.Round(6.0) = 6, so 18 blits are expected, three per frame.
				int frames = (int)System.Math.Round(0.1f / Time.deltaTime);
				Assert.Equal(3 * frames, Graphics.blitCount - before);
				Assert.True(Graphics.lastBlitMaterial.values.ContainsKey("_RampTex"));
				GameObject camera = GameObject.Find("CameraManager").GetComponent<CameraManager>().cameraForGame.gameObject;
				// material is a non-public instance property of ImageEffectBase, so it is read
				// through reflection for each effect on the game camera.
				System.Reflection.PropertyInfo material = typeof(ImageEffectBase).GetProperty("material", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
				// The last argument makes the comparison hold to four decimal places.
				Assert.Equal(0.04f, ((Material)material.GetValue(camera.GetComponent<EdgeDetectEffect>())).GetFloat("_Treshold"), 4);
				Assert.True(((Material)material.GetValue(camera.GetComponent<GrayscaleEffect>())).values.ContainsKey("_RampOffset"));
			}
		});
	}
}
