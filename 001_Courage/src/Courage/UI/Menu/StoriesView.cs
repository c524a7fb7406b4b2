using System;
using Courage.Enums.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Courage.UI.Menu
{
    /// <summary>
    /// Serializable so the pairing can be set in the Inspector.
    /// </summary>
    [Serializable]
    public class WorldTypeToScrollRect
    {
        public EWorldType WorldType;
        public ScrollRect ScrollRect;
    }

    [Serializable]
    public class WorldTypeToGo
    {
        public EWorldType WorldType;
        public GameObject Go;
    }
}
