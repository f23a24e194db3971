// Stand-in for the maker's licence component, which cannot be had here. It always refuses:
// no copy is ever reported as registered, and nothing here or elsewhere passes the check.
namespace LicenseControl
{
    public static class Reg
    {
        /// <summary>Checks the product's licence; this stand-in never finds one.</summary>
        public static bool RegStart(string productId, int version)
        {
            return false;
        }
    }
}
