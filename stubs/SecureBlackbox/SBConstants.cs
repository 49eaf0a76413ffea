// Stand-in for SecureBlackbox's SBConstants: frmAssinaLaudo names the namespace and uses none of it.
namespace SBConstants
{
    internal static class __Global { }
}
