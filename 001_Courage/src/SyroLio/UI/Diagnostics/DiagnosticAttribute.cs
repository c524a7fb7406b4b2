/*
 * Base for attributes that add a line of diagnostic text to the screen. Each one owns a GUIStyle
 * whose text colour comes from the DiagnosticColor, and subclasses supply start, per-frame update
 * and the text through ToString.
 */
using System;
using UnityEngine;

namespace SyroLio.UI.Diagnostics
{
    public abstract class DiagnosticAttribute : Attribute
    {
        protected readonly Color _color;

        public DiagnosticAttribute() : this(DiagnosticColor.White)
        {
        }

        /// <summary>
        /// The default DiagnosticColor value gives blue text and any other value white; _color
        /// keeps that starting colour.
        /// </summary>
        public DiagnosticAttribute(DiagnosticColor color)
        {
            Style = new GUIStyle();
            if (color == default(DiagnosticColor))
            {
                Style.normal.textColor = Color.blue;
            }
            else
            {
                Style.normal.textColor = Color.white;
            }

            _color = Style.normal.textColor;
        }

        public GUIStyle Style { get; protected set; }

        public abstract void OnUpdate();
        public abstract void OnStart();

        public virtual void OnRelease()
        {
        }
    }
}
