using System.Windows.Forms;
using IxsaVan;
using IxsaVan.DalrotroView;

namespace IxsaVan.Sleipnir
{
    /// <summary>
    /// Folder node for the Sleipnir engine list; it adds nothing to DalrotroFolder and builds
    /// through the base constructor only.
    /// </summary>
    public class SleipnirFolder : DalrotroFolder
    {
        public SleipnirFolder()
            : base()
        {
        }
    }
}
