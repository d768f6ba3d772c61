/*
 * Checks that the COM helpers take safe-array bounds in pairs, release the native arrays, and
 * count CoInitializeEx calls per thread.
 */
using System;
using System.Diagnostics;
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

      long before = Process.GetCurrentProcess().VirtualMemorySize64;
      for (int i = 0; i < 10; i++)
      {
        // Each array holds 12,500,000 doubles, or 100,000,000 bytes, so ten arrays kept alive
        // would add about 1,000,000,000 bytes, twice the limit checked below.
        OleVariantUtils.CreateSafeArray(OleVarType.varDouble, 0, 12500000);
      }
      Assert.True(Process.GetCurrentProcess().VirtualMemorySize64 - before < 500000000, "the native arrays are not destroyed");
    }

    [Fact]
    public void CoInitializeExIsCountedPerThreadAndUndone()
    {
      Assert.Equal(0, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      Assert.Equal(1, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      OleVariantUtils.CoUninitialize();
      OleVariantUtils.CoUninitialize();
      // Once both calls are balanced, initialising again returns 0, and the final CoUninitialize
      // undoes it at once.
      Assert.Equal(0, OleVariantUtils.CoInitializeEx(IntPtr.Zero, COMInitOption.COINIT_APARTMENTTHREADED));
      OleVariantUtils.CoUninitialize();
    }
  }
}
