// Stand-in for the shared types of the Crystal Reports runtime (CrystalDecisions.Shared): the
// logon and margin values that reports carry.
namespace CrystalDecisions.Shared
{
    public enum ConnectionInfoType { Unknown, SQL, CRQE, MetaData, Query }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
        public ConnectionInfoType Type { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }

    /// <summary>Page margins in twips (1440 an inch).</summary>
    public struct PageMargins
    {
        public int leftMargin, topMargin, rightMargin, bottomMargin;

        public PageMargins(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            this.leftMargin = leftMargin;
            this.topMargin = topMargin;
            this.rightMargin = rightMargin;
            this.bottomMargin = bottomMargin;
        }
    }
}
