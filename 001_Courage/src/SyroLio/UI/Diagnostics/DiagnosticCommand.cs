/*
 * Collects the DiagnosticAttribute instances placed on the type of the first start argument and
 * drives them through the command's lifetime. It starts each one once, updates them every frame,
 * and draws their ToString text in OnGUI as right-aligned labels stacked down the right edge of
 * the screen. They are released when the command frees its resources.
 */
using System.Collections.Generic;
using SyroLio.Core;
using UnityEngine;

namespace SyroLio.UI.Diagnostics
{
    public class DiagnosticCommand : StateCommand
    {
        private DiagnosticAttribute[] _diagnostics;
        private bool _containsDiagnostics;

        /// <summary>
        /// args must hold at least one element, and a null first argument throws on GetType.
        /// Inherited attributes are included, and only those deriving from DiagnosticAttribute are
        /// kept.
        /// </summary>
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            var diagnosticList = new List<DiagnosticAttribute>();
            var customAttributes = args[0].GetType().GetCustomAttributes(true);
            foreach (var customAttribute in customAttributes)
            {
                if (customAttribute is DiagnosticAttribute)
                {
                    diagnosticList.Add(customAttribute as DiagnosticAttribute);
                }
            }

            _diagnostics = diagnosticList.ToArray();
            _containsDiagnostics = _diagnostics.Length > 0;

            if (_containsDiagnostics)
            {
                for (var i = 0; i < _diagnostics.Length; i++)
                {
                    _diagnostics[i].OnStart();
                }
            }
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            if (_containsDiagnostics)
            {
                for (var i = 0; i < _diagnostics.Length; i++)
                {
                    _diagnostics[i].OnRelease();
                }
            }
        }

        /// <summary>
        /// Labels start half a label height per diagnostic plus 5% of the screen height from the
        /// top: three labels on a 1000-pixel screen start at 30 + 50 = 80 and step 20 pixels down.
        /// Each label is as wide as the style's fixedWidth times its character count, and its right
        /// edge sits on the screen's right edge.
        /// </summary>
        protected virtual void OnGUI()
        {
            if (_containsDiagnostics && _diagnostics != null)
            {
                const float labelHeight = 20;
                var height = _diagnostics.Length*labelHeight/2f + Screen.height*0.05f;

                var width = Screen.width;

                for (var i = 0; i < _diagnostics.Length; i++)
                {
                    var diagnosticAttribute = _diagnostics[i];
                    diagnosticAttribute.Style.alignment = TextAnchor.MiddleRight;

                    var text = diagnosticAttribute.ToString();

                    var diagnosticWidth =
                        (diagnosticAttribute.Style.fixedWidth)*text.Length;

                    GUI.Label(new Rect(width - diagnosticWidth, height, diagnosticWidth, labelHeight),
                        text, diagnosticAttribute.Style);
                    height += labelHeight;
                }
            }
        }

        /// <summary>
        /// Sealed so subclasses can't skip the diagnostic updates; the base update runs first.
        /// </summary>
        protected override sealed void Update()
        {
            base.Update();

            if (_containsDiagnostics && _diagnostics != null)
            {
                for (var i = 0; i < _diagnostics.Length; i++)
                {
                    _diagnostics[i].OnUpdate();
                }
            }
        }
    }
}
