/*
 * Pennsylvania interview screen: Data copies the school-code box and the Yes/No e-file choice into
 * a new PALogic, and loads a PALogic's values back into those controls.
 */
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
  {
  public partial class PA : FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel
    {
    public const string SCREEN_KEY = "PA";

    private PALogic data;

    public PA()
      {
      InitializeComponent();
      }

    public override XMLBean Data
      {
      get
        {
        // Every read builds a new object, and FileReturn is false unless Yes is checked, even when
        // neither button is.
        data = new PALogic();
        data.SchoolCode = txtBxSchoolCode.Text;
        data.FileReturn = rdFileReturnYes.Checked;
        return data;
        }
      set
        {
        data = (PALogic)value;
        txtBxSchoolCode.Text = data.SchoolCode;

        // Exactly one button ends up checked. Both share panel2, so checking one clears the other.
        if (data.FileReturn)
          {
          rdFileReturnYes.Checked = true;
          }
        else
          {
          rdBtFileReturnNo.Checked = true;
          }
        }
      }
    }
  }
