// Stand-in for the Unity editor's scene files: builds, in code, the objects of each scene that the
// scripts look up or are wired to (shared/SCENES.md), and nothing else.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityPlayer {

    public static class Scenes {
        public static readonly Color Black = new Color(0, 0, 0, 1);

        public static void Register() {
            Engine.RegisterScene("SplashScene", Splash);
            Engine.RegisterScene("TitleScene", Title);
            Engine.RegisterScene("GameHomeScene", GameHome);
            Engine.RegisterScene("GalleryScene", Gallery);
            for (int i = 0; i < 3; i++) {
                int playerId = i;
                Engine.RegisterScene("CGScene_" + i, () => CG(playerId));
            }
            Engine.RegisterScene("Stage", Stage);
        }

        public static GameObject Obj(string name, GameObject parent, params Type[] components) {
            GameObject go = new GameObject(name, components);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static GameObject At(GameObject go, float x, float y) {
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static GameObject Tint(GameObject go, Color color) {
            go.GetComponent<Image>().color = color;
            return go;
        }

        static GameObject MakeButton(string name, GameObject parent, UnityAction onClick) {
            GameObject go = Obj(name, parent, typeof(Image), typeof(Button));
            go.GetComponent<Button>().onClick.AddListener(onClick);
            return go;
        }

        static void Splash() {
            Obj("GlobalMethod", null, typeof(GlobalMethod));
            Obj("BGMControl", null, typeof(BGMControl), typeof(AudioSource)).GetComponent<AudioSource>().loop = true;
            // The objects named as canvases here carry no Canvas component, while in Unity an
            // Image or Text draws only beneath one.
            GameObject canvas = Obj("SplashCanvas", null);
            GameObject logo = Obj("Logo", canvas, typeof(Image), typeof(SplashControl));
            GameObject blackOut = Tint(Obj("BlackOut", canvas, typeof(Image)), Black);
            blackOut.SetActive(false);
            logo.GetComponent<SplashControl>().BrackOutImageObject = blackOut;
        }

        static void Title() {
            Obj("TitleControl", null, typeof(TitleControl));
            GameObject canvas = Obj("Canvas", null, typeof(FeedInCanvasControl), typeof(OnClickButtonControl));
            OnClickButtonControl buttons = canvas.GetComponent<OnClickButtonControl>();
            GameObject title = Obj("TitleCanvas", canvas);
            At(MakeButton("StartButton", title, buttons.OnClickStartButton), 300, 300);
            At(MakeButton("GalleryButton", title, buttons.OnClickGalleryButton), 300, 240);
            At(MakeButton("ConfigButton", title, buttons.OnClickConfigButton), 300, 180);
            At(MakeButton("EndButton", title, buttons.OnClickEndButton), 300, 120);
            GameObject config = Obj("ConfigCanvas", canvas);
            MakeSlider(At(Obj("BGMSlider", config, typeof(Slider)), 300, 300)).AddComponent<BGMSliderControl>();
            MakeSlider(At(Obj("SESlider", config, typeof(Slider)), 300, 240)).AddComponent<SESliderControl>();
            At(MakeButton("BackButton", config, buttons.OnClickBackButton), 300, 120);
            config.SetActive(false);
            buttons.TitleCanvas = title;
            buttons.ConfigCanvas = config;
        }

        static GameObject MakeSlider(GameObject go) {
            Slider slider = go.GetComponent<Slider>();
            slider.minValue = 0;
            slider.maxValue = 10;
            return go;
        }

        static void GameHome() {
            Obj("GameHomeControl", null, typeof(GameHomeControl));
            GameObject canvas = Obj("GameHomeCanvas", null, typeof(FeedInCanvasControl), typeof(StageButtonControl), typeof(OnClickButtonGameHomeControl));
            StageButtonControl stage = canvas.GetComponent<StageButtonControl>();
            GameObject[] panels = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                int playerId = i;
                At(MakeButton("PlayerButton_" + i, canvas, () => stage.OnClickStartButton(playerId)), 150 + 150 * i, 400);
            }
            for (int i = 0; i < 3; i++) {
                panels[i] = At(Obj("DicidePanel_" + i, canvas), 300, 350);
                At(MakeButton("OkButton", panels[i], stage.OnClickOkButton), -60, 0);
                At(MakeButton("CancelButton", panels[i], stage.OnClickCancelButton), 60, 0);
                panels[i].SetActive(false);
            }
            OnClickButtonGameHomeControl home = canvas.GetComponent<OnClickButtonGameHomeControl>();
            At(MakeButton("TitleButton", canvas, home.OnClickTitleButton), 60, 40);
            stage.GameHomeCanvas = canvas;
            stage.DicidePanels = panels;
            home.GameHomeCanvas = canvas;
        }

        static void Gallery() {
            GameObject canvas = Obj("GalleryCanvas", null, typeof(FeedInCanvasControl), typeof(GalleyCanvasControl), typeof(OnClickButtonGalleryControl));
            GalleyCanvasControl gallery = canvas.GetComponent<GalleyCanvasControl>();
            GameObject images = Obj("GalleryImages", canvas, typeof(GalleryImagesControl));
            GameObject[] pictures = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                int id = i;
                pictures[i] = At(MakeButton("CG_" + i, images, () => gallery.OnClickImage(id)), 150 + 150 * i, 400);
            }
            images.GetComponent<GalleryImagesControl>().Images = pictures;
            OnClickButtonGalleryControl back = canvas.GetComponent<OnClickButtonGalleryControl>();
            At(MakeButton("TitleButton", canvas, back.OnClickTitleButton), 60, 40);
            back.GalleryCanvas = canvas;
        }

        static void CG(int playerId) {
            GameObject canvas = Obj("BrowseCanvas", null, typeof(FeedInCanvasControl));
            GameObject cg = Obj("CG", canvas, typeof(CGSceneControl));
            GameObject image0 = Obj("Image_0", cg, typeof(Image));
            GameObject image1 = Tint(Obj("Image_1", cg, typeof(Image)), new Color(1, 1, 1, 0));
            image1.SetActive(false);
            GameObject window = At(Obj("TextWindow", canvas, typeof(Image)), 300, 100);
            GameObject text = Obj("Text", window, typeof(Text));
            CGSceneControl control = cg.GetComponent<CGSceneControl>();
            control.playerId = playerId;
            control.Images = new[] { image0, image1 };
            control.TextWindow = window;
            control.Text = text;
        }

        static void Stage() {
            GameObject control = Obj("StageGameControl", null, typeof(StageGameControl));
            GameObject canvas = Obj("StageCanvas", null, typeof(FeedInCanvasControl), typeof(OnClickStageBackHomeButton));
            canvas.GetComponent<OnClickStageBackHomeButton>().StageCanvas = canvas;

            GameObject blossom = At(Obj("CherryBlossomBackground", canvas, typeof(CherryBlossomBackground)), 300, 350);
            CherryBlossomBackground background = blossom.GetComponent<CherryBlossomBackground>();
            background.BackgroundObject = Tint(Obj("Background", blossom, typeof(Image)), new Color(0, 0, 0, 0));
            background.CherryObject = Tint(Obj("Cherry", blossom, typeof(Image)), new Color(1, 1, 1, 0));

            StageGameControl stage = control.GetComponent<StageGameControl>();
            stage.TopWall = Wall("TopWall", canvas, 300, 720, 680, 40);
            stage.BottomWall = Wall("BottomWall", canvas, 300, -20, 680, 40);
            stage.LeftWall = Wall("LeftWall", canvas, -20, 350, 40, 780);
            stage.RightWall = Wall("RightWall", canvas, 620, 350, 40, 780);

            Obj("PlayerLayer", canvas);
            Obj("PlayerBulletsLayer", canvas);

            GameObject boss = At(Obj("Boss", canvas, typeof(BossControl)), 300, 560);
            GameObject image = Obj("Image", boss, typeof(Image), typeof(BossImageMove));
            boss.GetComponent<BossControl>().image = image.GetComponent<Image>();
            Obj("MagicCircle", boss, typeof(Image), typeof(RotateImage)).GetComponent<RotateImage>().speed = 1;
            GameObject core = Obj("Core", boss, typeof(BossCoreControl), typeof(CircleCollider2D));
            core.GetComponent<CircleCollider2D>().radius = 40;
            core.tag = "Boss";

            GameObject bullets = Obj("BossBulletsLayer", canvas);
            Obj("Depth0", bullets);
            Obj("Depth1", bullets);
            Obj("Depth2", bullets);

            At(Obj("HpGage", canvas, typeof(Image), typeof(BossHPGageControl)), 300, 690);
            At(Obj("MagiaPlate", canvas), 20, 660);
            At(Obj("PlayerLifePlate", canvas), 820, 200);
            At(Obj("Caractor", canvas, typeof(Image), typeof(CaractorBreakControl)), 750, 450);
            stage.PlayerNameTextObj = At(Obj("PlayerNameText", canvas, typeof(Text)), 750, 250);

            GameObject intro = At(Obj("IntroCanvas", canvas, typeof(IntroCanvasControl)), 300, 350);
            At(Obj("PressZ", intro, typeof(Image), typeof(FlashingImage)), 0, -100).GetComponent<FlashingImage>().speed = 3;
            At(MakeButton("HomeButton", canvas, canvas.GetComponent<OnClickStageBackHomeButton>().OnClickHomeButton), 750, 40);
        }

        static GameObject Wall(string name, GameObject parent, float x, float y, float width, float height) {
            GameObject wall = At(Obj(name, parent, typeof(RectTransform), typeof(BoxCollider2D)), x, y);
            ((RectTransform)wall.transform).sizeDelta = new Vector2(width, height);
            wall.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
            wall.tag = "Wall";
            return wall;
        }
    }
}
