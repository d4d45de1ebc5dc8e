/*
 * Rhode Island interview screen: Data copies the city-or-town box and the Yes/No e-file choice
 * into a new RILogic, and writes a RILogic's values back to them.
 */
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
  {
  public partial class RI : FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel
    {
    public const string SCREEN_KEY = "RI";

    private RILogic data;

    public RI()
      {
      InitializeComponent();
      }

    public override XMLBean Data
      {
      get
        {
        // A new object is built on each read, and FileReturn is false unless Yes is checked.
        data = new RILogic();
        data.Residence = txtBxCity.Text;
        data.FileReturn = rdBtFileReturnYes.Checked;
        return data;
        }
      set
        {
        // This throws InvalidCastException for any other XMLBean type.
        data = (RILogic)value;
        txtBxCity.Text = data.Residence;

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
