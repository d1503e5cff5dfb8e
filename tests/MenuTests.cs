/*
 * Drives the start menu from the host's fresh start, since Game's constructor loads no level. The
 * tests check the slide from locations to trains, that taps are dropped while it slides, the
 * links, quitting, the delayed intro and the banner.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void PickingALocationSlidesTheMenuToTheTrains () {
		// After the slide the container rests at x -50, and the output reports Train3 at screen
		// point (600, 520).
		Do ("tap Location2");
		Do ("wait 1");
		Assert.Equal (-50, Find ("container").transform.position.x);
		Assert.Contains ("Train3 at (600, 520)", Do ("wait 0"));
	}

	[Fact]
	public void TapsAreIgnoredWhileTheMenuSlides () {
		// A tap during the slide opens nothing, but the same tap opens the store link once the
		// slide has finished.
		Do ("tap Location1");
		Do ("tap rateit");
		Assert.Empty (Application.opened);
		Do ("wait 1");
		Assert.Contains ("opened https://play.google.com", Do ("tap rateit"));
	}

	[Fact]
	public void PickingATrainLoadsTheLocationWithIt () {
		// Choosing Train3 at Location2 loads level 2 and keeps the name in MenuScript.train_name,
		// which Game.Level sets the same way.
		Do ("tap Location2");
		Do ("wait 1");
		Do ("tap Train3");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal ("Train3", MenuScript.train_name);
	}

	[Fact]
	public void BackSlidesTheMenuBackToTheLocations () {
		Do ("tap Location3");
		Do ("wait 1");
		// After sliding back, tapping Train1 loads nothing and the game stays at level 0.
		Do ("tap back");
		Do ("wait 1");
		Assert.Equal (0, Find ("container").transform.position.x);
		Do ("tap Train1");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void LinksOpenTheirAddresses () {
		string screen = Do ("tap rateit") + Do ("tap moregames") + Do ("tap like");
		Assert.Contains ("opened https://play.google.com/store/apps/details?id=com.example.trainsim", screen);
		Assert.Contains ("opened https://play.google.com/store/apps/details?id=com.example.othergame", screen);
		Assert.Contains ("opened https://www.facebook.com/examplepage", screen);
		Assert.False (Application.quit);
	}

	[Fact]
	public void ExitAndEscapeQuit () {
		// The quit flag is cleared between the two checks, so Escape is checked on its own rather
		// than after exit.
		Assert.EndsWith ("quit\n", Do ("tap exit"));
		Application.quit = false;
		Assert.EndsWith ("quit\n", Do ("key Escape"));
	}

	[Fact]
	public void IntroShowsAfterThreeSeconds () {
		// InitObj stays at scale 0 until three seconds have passed, then goes to 1.
		Do ("wait 2.8");
		Assert.Equal (0, Find ("InitObj").transform.localScale.x);
		Do ("wait 0.2");
		Assert.Equal (1, Find ("InitObj").transform.localScale.x);
	}

	[Fact]
	public void BannerComesInAndOutAndOpensItsAddress () {
		Transform banner = Find ("banner").transform;
		Assert.Equal (22, banner.localPosition.y);
		// Key S brings the banner down from y 22 to 18.5 over a second, and key H takes it back.
		Do ("key S");
		Do ("wait 1");
		Assert.Equal (18.5f, banner.localPosition.y);
		Assert.Contains ("opened http://unity3d.com/", Do ("tap banner"));
		Do ("key H");
		Do ("wait 1");
		Assert.Equal (22, banner.localPosition.y);
	}
}
