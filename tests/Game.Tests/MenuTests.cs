/*
 * Tests the menus: the splash, the title with its music and fades, the gallery, the settings, ship
 * choice and the story viewer. Sounds are checked through Played, which counts "Sound:" lines in
 * the captured console output and can filter them by volume text such as "0.5" or "0.2". Story
 * tests compare the text window against rows read straight from the CSV files next to the test
 * assembly. Mouse button 0 advances the story and button 1 hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

namespace Game.Tests {

    public class MenuTests : GameTest {
        [Fact]
        public void SplashFadesInWaitsTwoSecondsFadesOutAndOpensTheTitle() {
            Wait(1);
            // One frame after boot the splash is still fading in. By frame 101 the fade-in object
            // is gone, and by frame 181 the fade-out has started.
            Assert.True(Find<Image>("FeedInPrefab(Clone)").color.a < 1);
            Wait(100);
            Assert.Null(Find("FeedInPrefab(Clone)"));
            Assert.Null(Find("FeedOutPrefab(Clone)"));
            Wait(80);
            Assert.NotNull(Find("FeedOutPrefab(Clone)"));
            int frames = WaitForObject("TitleControl");
            // 101 + 80 + the frames WaitForObject needed gives the total from boot to the title,
            // which must fall between 220 and 232.
            Assert.InRange(101 + 80 + frames, 220, 232);
            Assert.Contains("Scene: TitleScene", Output);
        }

        [Fact]
        public void TitlePlaysItsMusicFadesInAndStartOpensHomeAfterAFade() {
            ToTitle();
            Wait(1);
            AudioSource music = Find<AudioSource>("BGMControl");
            Assert.Equal("title", music.clip.name);
            Assert.True(music.isPlaying);
            // The default setting of 5 gives a volume of 0.5. The settings test below shows 8
            // giving 0.8, i.e. setting ÷ 10.
            Assert.Equal(0.5f, music.volume, 3);
            Assert.True(Find<Image>("FeedInPrefab(Clone)").color.a < 1);
            Wait(90);
            Assert.Null(Find("FeedInPrefab(Clone)"));

            Click("StartButton");
            // For 30 frames after Start, the title stays up while the decide sound plays at 0.5.
            // Home opens within 90 more frames.
            Wait(30);
            Assert.Equal(1, Played("DecideSE(Clone)", "0.5"));
            Assert.NotNull(Find("TitleControl"));
            WaitForObject("GameHomeControl", 90);
        }

        [Fact]
        public void GalleryButtonOpensTheGalleryAndEndPlaysCancelAndQuits() {
            ToTitle();
            Click("GalleryButton");
            WaitForObject("GalleryCanvas", 100);
            Assert.Equal(1, Played("DecideSE(Clone)"));

            Click("TitleButton");
            WaitForObject("TitleControl", 100);
            Assert.Equal(1, Played("DecideSE(Clone)"));
            // The click on EndButton returns false, yet the quit request is recorded and the
            // cancel sound plays once.
            Assert.False(Player.Command("click EndButton"));
            Assert.True(Engine.QuitRequested);
            Assert.Equal(1, Played("CancelSE(Clone)"));
        }

        [Fact]
        public void SettingsMoveTheMusicAtOnceAndBackStoresBothVolumes() {
            ToTitle();
            Click("ConfigButton");
            // The settings panel replaces the title buttons, so StartButton is absent while it is
            // open.
            Assert.Null(Find("StartButton"));
            Assert.Equal(5, Find<Slider>("BGMSlider").value);
            Assert.Equal(5, Find<Slider>("SESlider").value);

            // The music volume follows the slider in the next frame.
            Assert.True(Player.Slide("BGMSlider", 8));
            Wait(1);
            Assert.Equal(0.8f, Find<AudioSource>("BGMControl").volume, 3);
            // The SE setting of 2 affects the next sound effects: the cancel of BackButton and the
            // decide of Start both play at 0.2.
            Assert.True(Player.Slide("SESlider", 2));
            Click("BackButton");
            Assert.NotNull(Find("StartButton"));
            Assert.Null(Find("BGMSlider"));
            Wait(1);
            Assert.Equal(1, Played("CancelSE(Clone)", "0.2"));

            Click("StartButton");
            WaitForObject("GameHomeControl");
            Wait(1);
            Assert.Equal(1, Played("DecideSE(Clone)", "0.2"));
            Assert.Equal(1, Played("home", "0.8"));
            // The decide sound is logged before the home music starts.
            Assert.True(Output.IndexOf("DecideSE") < Output.IndexOf("Sound: home"));
        }

        [Fact]
        public void SoundEffectObjectsRemoveThemselvesAfterTwoSeconds() {
            ToTitle();
            Click("ConfigButton");
            // The decide sound object from the click still exists after 119 frames and is gone
            // after 121.
            Wait(119);
            Assert.NotNull(Find("DecideSE(Clone)"));
            Wait(2);
            Assert.Null(Find("DecideSE(Clone)"));
        }

        [Fact]
        public void ShipChoiceOpensItsPanelCancelClosesItAndOkOpensTheStage() {
            ToHome();
            Wait(1);
            Assert.Equal("home", Find<AudioSource>("BGMControl").clip.name);
            Click("PlayerButton_1");
            Assert.NotNull(Find("DicidePanel_1"));
            Click("CancelButton");
            Assert.Null(Find("DicidePanel_1"));

            Click("PlayerButton_2");
            Click("OkButton");
            // The chosen ship id is stored at OK, before the stage scene loads.
            Assert.Equal(2, GlobalMethod.global.GetSelectPlayerId());
            WaitForObject("StageGameControl", 100);
            Wait(1);
            Assert.NotNull(Find("Player_2(Clone)"));
        }

        [Fact]
        public void HomeTitleButtonReturnsToTheTitle() {
            ToHome();
            Click("TitleButton");
            WaitForObject("TitleControl", 100);
            Assert.Equal(1, Played("CancelSE(Clone)"));
        }

        /// <summary>
        /// The button is held for one frame and then released, with 10 idle frames so that the next
        /// press counts as a new one.
        /// </summary>
        static void LeftClick() {
            Player.Mouse(0);
            Wait(1);
            Player.Mouse();
            Wait(10);
        }

        /// <summary>
        /// Five clicks with 61 frames between them, longer than the 50 to 53 frames a cross-fade
        /// takes.
        /// </summary>
        static void ReadToEnd() {
            for (int i = 0; i < 5; i++) {
                LeftClick();
                Wait(50);
            }
        }

        static string Line => Find<Text>("BrowseCanvas/TextWindow/Text").text;

        [Fact]
        public void StoryShowsLinesCrossFadesAtTheEmptyRowAndEndsInTheGallery() {
            ToTitle();
            Click("GalleryButton");
            WaitForObject("GalleryCanvas");
            Click("CG_0");
            WaitForObject("BrowseCanvas", 100);
            Wait(1);
            // Rows come from the same CSV the game reads. Row 2 is the empty row that triggers the
            // picture change.
            string[] rows = System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/CSV/player_0.csv"));
            Assert.Equal(rows[0], Line);
            LeftClick();
            Assert.Equal(rows[1], Line);

            // At the empty row a click starts the cross-fade from Image_0 to Image_1 and leaves
            // row 1 showing.
            Player.Mouse(0);
            Wait(1);
            Player.Mouse();
            Assert.NotNull(Find("Image_1"));
            int frames = WaitUntil(() => Find("Image_0") == null, 60);
            Assert.InRange(frames, 50, 53);
            Assert.Equal(1, Find<Image>("Image_1").color.a, 2);
            Assert.Equal(rows[1], Line);

            Wait(10);
            // The next click skips the empty row and shows row 3.
            LeftClick();
            Assert.Equal(rows[3], Line);
            LeftClick();
            LeftClick();
            WaitForObject("GalleryCanvas", 100);
        }

        [Fact]
        public void LeftClickOnAHiddenWindowOnlyReopensItAndAHeldButtonActsOnce() {
            ToTitle();
            Click("GalleryButton");
            WaitForObject("GalleryCanvas");
            Click("CG_2");
            WaitForObject("BrowseCanvas", 100);
            Wait(1);
            string first = Line;

            // A right click hides the text window.
            Player.Mouse(1);
            Wait(1);
            Player.Mouse();
            Wait(10);
            Assert.Null(Find("TextWindow"));
            // The first left click only reopens the window on the same line. The second one
            // advances.
            LeftClick();
            Assert.NotNull(Find("TextWindow"));
            Assert.Equal(first, Line);
            LeftClick();
            Assert.NotEqual(first, Line);

            string second = Line;
            // A right press held 30 frames hides the window once. A left press held 30 frames then
            // only reopens it.
            Player.Mouse(1);
            Wait(30);
            Player.Mouse();
            Assert.Null(Find("TextWindow"));
            Player.Mouse(0);
            Wait(30);
            Player.Mouse();
            Assert.NotNull(Find("TextWindow"));
            Assert.Equal(second, Line);
            Wait(1);
            // A single left press held 90 frames acts once: the picture change completes while the
            // text stays on the same line.
            Player.Mouse(0);
            Wait(90);
            Player.Mouse();
            Assert.Null(Find("Image_0"));
            Assert.Equal(second, Line);
        }

        [Fact]
        public void EndGoesHomeOnceAfterAClearAndToTheGalleryOtherwise() {
            ToTitle();
            // With the clear flag set, the story ends at home and the flag is cleared. A second
            // reading of the same story ends in the gallery.
            GlobalMethod.global.gameClearFlg = true;
            Click("GalleryButton");
            WaitForObject("GalleryCanvas");
            Click("CG_1");
            WaitForObject("BrowseCanvas", 100);
            ReadToEnd();
            WaitForObject("GameHomeControl", 100);
            Assert.False(GlobalMethod.global.gameClearFlg);

            Click("TitleButton");
            WaitForObject("TitleControl", 100);
            Click("GalleryButton");
            WaitForObject("GalleryCanvas");
            Click("CG_1");
            WaitForObject("BrowseCanvas", 100);
            ReadToEnd();
            WaitForObject("GalleryCanvas", 100);
        }

        [Fact]
        public void GalleryPictureOpensItsStoryWithTheDecideSound() {
            ToTitle();
            Click("GalleryButton");
            WaitForObject("GalleryCanvas");
            Click("CG_1");
            Wait(1);
            // The count is 2: one from GalleryButton and one from the picture.
            Assert.Equal(2, Played("DecideSE(Clone)", "0.5"));
            WaitForObject("BrowseCanvas", 100);
            Wait(1);
            Assert.Equal(1, Find<CGSceneControl>("CG").playerId);
            Assert.Equal(System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/CSV/player_1.csv"))[0], Line);
        }
    }
}
