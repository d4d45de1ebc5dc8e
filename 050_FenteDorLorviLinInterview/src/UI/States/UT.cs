/*
 * Utah interview screen whose only answer, the Yes/No e-file choice, Data copies into a new
 * UTLogic or restores from one.
 */
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
  {
  public partial class UT : FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel
    {
    public const string SCREEN_KEY = "UT";

    private UTLogic data;

    public UT()
      {
      InitializeComponent();
      }

    public override XMLBean Data
      {
      get
        {
        // FileReturn is false unless Yes is checked, so an unanswered screen reads as No.
        data = new UTLogic();
        data.FileReturn = rdBtFileReturnYes.Checked;
        return data;
        }
      set
        {
        // The cast throws for any other XMLBean type.
        data = (UTLogic)value;

        if (data.FileReturn)
          {
          rdBtFileReturnYes.Checked = true;
          }
        else
          {
          rdBtFileReturnNo.Checked = true;
          }
        }
      }

    }
  }
