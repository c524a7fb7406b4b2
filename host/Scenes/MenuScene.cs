// The "Menu" scene: its controller, MenuView and the view's splash, buttons and sound/music toggles.
using Courage.UI.Game.PopUps;
using Courage.UI.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.Host
{
    public static class MenuScene
    {
        public static void Build()
        {
            GameObject canvas = Scenes.Node("MenuCanvas", null, typeof(Canvas));
            // MenuView sits on the canvas itself; the controller gets its own root object and is
            // wired to the view last.
            var view = canvas.AddComponent<MenuView>();
            view.PlayBtn = Scenes.Button("PlayBtn", canvas);
            view.StoriesBtn = Scenes.Button("StoriesBtn", canvas);
            view.SoundBtn = TwoStateButton("SoundBtn", canvas);
            view.MusicBtn = TwoStateButton("MusicBtn", canvas);
            view.SplashImg = Scenes.Node("SplashImg", canvas, typeof(Image)).GetComponent<Image>();
            // The splash starts with alpha 0, and the anchors below stretch it over the whole
            // canvas.
            view.SplashImg.color = new Color(1f, 1f, 1f, 0f);
            var splash = (RectTransform)view.SplashImg.transform;
            splash.anchorMin = Vector2.zero;
            splash.anchorMax = Vector2.one;
            new GameObject("MenuSceneController").AddComponent<MenuSceneController>().View = view;
        }

        /// <summary>
        /// Puts a Button and a PausePopUp2StateButton on one object; the toggle's private fields
        /// get that button and the On child's GameObject, not its Image.
        /// </summary>
        static PausePopUp2StateButton TwoStateButton(string name, GameObject parent)
        {
            Button button = Scenes.Button(name, parent);
            var toggle = button.gameObject.AddComponent<PausePopUp2StateButton>();
            Scenes.Set(toggle, "_button", button);
            Scenes.Set(toggle, "_onGo", Scenes.Node("On", button.gameObject, typeof(Image)));
            return toggle;
        }
    }
}
