// Stand-in for the host's interview use-case types (not the real library).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Service.Interview;

namespace Intuit.Ctg.Wte.UseCase.Interview
{
    /// <summary>Product-specific side-bar and bottom-bar images of the interview.</summary>
    public class InterviewAssets
    {
        public Image MainBackground;
        public Image MainOff;
        public Image MainOffClicked;
        public Image MainOffHover;
        public Image MainOn;
        public Image MainOnClicked;
        public Image MainOnHover;
        public Image SubBackground;
        public Image SubOff;
        public Image SubOffClicked;
        public Image SubOffHover;
        public Image SubOn;
        public Image SubOnClicked;
        public Image SubOnHover;
        public Image BottomPanelBackground;
    }

    /// <summary>Payload of the "Intuit.Ctg.Wte.UseCase.Commands.SwitchActiveMode" command.</summary>
    public class SwitchActiveModeEventArgs : EventArgs
    {
        internal SwitchActiveModeEventArgs(Mode newMode)
        {
            NewMode = newMode;
        }

        public enum Mode
        {
            Interview,
            Forms
        }

        public Mode NewMode { get; private set; }
    }

    /// <summary>The interview's topic tabs: its categories, and a jump to one of them.</summary>
    public class TabPresenter
    {
        /// <summary>The interview's categories, in interview order.</summary>
        public IEnumerable<OutlineItem> Categories
        {
            get
            {
                return InterviewUseCaseController.Topics.Select(t => new OutlineItem { CategoryName = t[0], Identifier = t[1] }).ToList();
            }
        }

        /// <summary>Moves the interview to the category's topic.</summary>
        public void ActivateTopic(string category, bool activate)
        {
            Logger.Instance().Info("Interview tabs: activate topic " + category + " (activate " + activate + ")");
            InterviewUseCaseController interview = InterviewUseCaseController.Current;
            if (interview != null)
            {
                interview.GoToTopic(category, true);
            }
        }
    }
}
