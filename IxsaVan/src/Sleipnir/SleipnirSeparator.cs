/*
 * Adds nothing to DalrotroSeparator; it only gives the separator a type in this namespace.
 */
using IxsaVan;
using IxsaVan.DalrotroView;

namespace IxsaVan.Sleipnir
{
    /// <summary>
    /// Dalrotroのセパレーターを表すクラス
    /// </summary>
    public class SleipnirSeparator : DalrotroSeparator
    {
        public SleipnirSeparator()
            : base()
        {
        }
        
    }
}
