/*
 * Empty MGComponent subtype that adds no behaviour of its own.
 */
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI
{
    public sealed class PopUpCamera : MGComponent
    {
    }
}
