/*
 * Holds the state of a prompt dialog with one or two buttons. OnStart stores the Parameters passed
 * as the first arg. OnAlertButtonClicked records whether the clicked button's name equals FirstBtn
 * and then finishes with success. Callers read the choice from IsPositiveClick once the command
 * completes.
 */
using SyroLio.Core;

namespace SyroLio.UI.Commands
{
    public sealed class PromptDialogCommand : MonoCommand<PromptDialogCommand>
    {
        private Parameters _parameters;
        private bool _clickedOk;

        public bool IsPositiveClick
        {
            get { return _clickedOk; }
        }
        protected override void OnStart(object[] args)
        {
            this._parameters = (Parameters)args[0];
        }

        private void OnAlertButtonClicked(string name)
        {
            // The match is by button text, so if SecondBtn has the same text as FirstBtn, a click
            // on either counts as positive.
            _clickedOk = name == this._parameters.FirstBtn;
            FinishCommand(true);
        }

        protected override void OnReleaseResources()
        {
        }

        public sealed class Parameters
        {
            public readonly string FirstBtn;
            public readonly string SecondBtn;
            public readonly string Message;
            public readonly string Title;

            public Parameters( string title, string message, string firstButton)
            {
                this.Message = message;
                this.FirstBtn = firstButton;
                this.SecondBtn = string.Empty;
                this.Title = title;
            }

            public Parameters(string title, string message, string firstButton, string secondButton)
            {
                this.Message = message;
                this.FirstBtn = firstButton;
                this.SecondBtn = secondButton;
                this.Title = title;
            }

            /// <summary>
            /// A message alone gets the title "Message" and a single "OK" button.
            /// </summary>
            public Parameters(string message) : this("Message", message, "OK"){}
        }
    }
}
