// Stand-in for SecureBlackbox's SBPKCS7: frmAssinaLaudo names the namespace and uses none of it.
namespace SBPKCS7
{
    internal static class __Global { }
}
