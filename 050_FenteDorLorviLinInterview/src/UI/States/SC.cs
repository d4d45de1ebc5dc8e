/*
 * South Carolina interview screen with a county code and two Yes/No questions: e-file, and whether
 * the Department of Revenue may discuss the return. Data maps these to and from an SCLogic.
 */
using System.Windows.Forms;

using FenteDor.LorviLin.Interview.Logic;
using FenteDor.LorviLin.Interview.Logic.States;

namespace FenteDor.LorviLin.Interview.UI.States
  {
  public partial class SC : FenteDor.LorviLin.Interview.UI.Screens.TitleInterviewPanel
    {
    public const string SCREEN_KEY = "SC";

    private SCLogic data;

    public SC()
      {
      InitializeComponent();
      }

    public override XMLBean Data
      {
      get
        {
        // A new object is built on each read. Each flag is true only when its Yes button is
        // checked.
        data = new SCLogic();
        data.CountyCode = txtCountyCode.Text;
        data.Efile = rdoBtnEfile_Yes.Checked;
        data.AuthorizeDiscussThisReturn = rdbAuthorizeDiscussThisReturn_Yes.Checked;
        return data;
        }
      set
        {
        data = (SCLogic)value;
        txtCountyCode.Text = data.CountyCode;
        // Both buttons of each pair are set explicitly, so a loaded false shows No instead of
        // leaving the pair blank.
        rdoBtnEfile_Yes.Checked = data.Efile;
        rdoBtnEfile_No.Checked = !data.Efile;
        rdbAuthorizeDiscussThisReturn_Yes.Checked = data.AuthorizeDiscussThisReturn;
        rdbAuthorizeDiscussThisReturn_No.Checked = !data.AuthorizeDiscussThisReturn;
        }
      }
    }
  }
