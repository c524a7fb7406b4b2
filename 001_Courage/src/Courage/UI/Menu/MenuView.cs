/*
 * Holds the references MenuSceneController wires up: the splash image, the play and stories
 * buttons, and the sound and music toggles.
 */
using Courage.UI.Game.PopUps;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Menu
{
    public sealed class MenuView : MGComponent
    {
        public Image SplashImg;
        public Button PlayBtn;
        public Button StoriesBtn;
        
        public PausePopUp2StateButton SoundBtn;
        public PausePopUp2StateButton MusicBtn;
    }
}
