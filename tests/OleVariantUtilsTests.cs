using System;
using TALDANEX.Utilities;
using Xunit;

namespace TALDANEX.Tests
{
  public class OleVariantUtilsTests
  {
    [Fact]
    public void CreateSafeArrayTakesBoundsInPairs()
    {
      Exception odd = Assert.Throws<Exception>(() => OleVariantUtils.CreateSafeArray(OleVarType.varInteger, 0, 4, 1));
      Assert.Equal("Invalide Dim param of create SafeArray", odd.Message);

      OleVariantUtils.CreateSafeArray(OleVarType.varInteger, 0, 4);
    }

    [Fact]
    public void CoInitializeExIsCountedPerThreadAndUndone()
    {
      Assert.Equal(0, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      Assert.Equal(1, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      OleVariantUtils.CoUninitialize();
      OleVariantUtils.CoUninitialize();
      Assert.Equal(0, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      OleVariantUtils.CoUninitialize();
    }
  }
}
