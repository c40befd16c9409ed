/*
 * Holds a source and a destination connection and manages one login session on the source only.
 * Login stores the guid that LogOut later passes back, so LogOut belongs after a successful Login,
 * and each new Login overwrites the stored guid.
 */
namespace NorreRel.DataTransfer
{
    public class FENBETODataTransferConnection
    {
        private string guidLogin = "";

        public FENBETOConnection FromConnection { get; set; }

        public FENBETOConnection ToConnection { get; set; }

        public bool Login()
        {
            if (this.FromConnection != null)
            {
                this.guidLogin = this.FromConnection._connect();
                if (this.guidLogin.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void LogOut()
        {
            if (this.FromConnection != null)
            {
                this.FromConnection.Logout(this.guidLogin);
            }
        }
    }
}
