/*
 * Defines the Tennessee state screen, which asks no questions: the constructor only builds the
 * message-only layout, and the class adds no Data override.
 */
using System;
using System.Windows.Forms;
using FenteDor.LorviLin.Interview.UI.Screens;
using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
{
    public partial class TN : TitleInterviewPanel
    {
        public const String SCREEN_KEY = "TN";
        public TN() : base()
        {
            InitializeComponent();
        }
    }
}
