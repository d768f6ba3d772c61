/*
 * Builds a COM SAFEARRAY of a chosen element type and bounds, and hands it back as a managed
 * object. CreateSafeArray turns integer pairs into bound records and asks oleaut32 for the native
 * array. It then wraps the array pointer in a hand-laid VARIANT, lets the marshaller convert that
 * into a managed object, and destroys the native array.
 */
using System;
using System.Runtime.InteropServices;

namespace TALDANEX.Utilities
{
  public enum OleVarType : ushort
  {
    varEmpty = 0,
    varNull = 1,
    varSmallint = 2,
    varInteger = 3,
    varSingle = 4,
    varDouble = 5,
    varCurrency = 6,
    varDate = 7,
    varOleStr = 8,
    varDispatch = 9,
    varError = 10,
    varBoolean = 11,
    varVariant = 12,
    varUnknown = 13,
    varShortInt = 16,
    varByte = 17,
    varWord = 18,
    varLongWord = 19,
    varInt64 = 20,
    varStrArg = 72,
    varString = 256,
    varAny = 257,
    varTypeMask = 4095,
    varArray = 8192,
    varByRef = 16384
  }

  public enum COMInitOption
  {
    COINIT_MULTITHREADED = 0,
    COINIT_APARTMENTTHREADED = 2,
    COINIT_DISABLE_OLE1DDE = 4,
    COINIT_SPEED_OVER_MEMORY = 8
  }

  /// <summary>
  /// The explicit layout mirrors a 16-byte VARIANT: the type tag sits at offset 0, and the payload
  /// starts at offset 8, where vInt and VarArrayRef overlap.
  /// </summary>
  [StructLayout(LayoutKind.Explicit)]
  internal struct OleVariant
  {
    [FieldOffset(0)]
    public OleVarType varType;
    [FieldOffset(2)]
    public unsafe fixed byte data[14];
    [FieldOffset(8)]
    public int vInt;
    [FieldOffset(8)]
    public IntPtr VarArrayRef;
  }

  internal struct tagSAFEARRAYBOUND
  {
    public uint cElements;
    public int lLbound;
  }

  public class OleVariantUtils
  {
    [DllImport("oleaut32.dll", EntryPoint = "SafeArrayCreate")]
    private static extern IntPtr SafeArrayCreate(OleVarType vt, int cDims, tagSAFEARRAYBOUND[] rgsabound);

    [DllImport("oleaut32.dll", EntryPoint = "SafeArrayDestroy")]
    private static extern int SafeArrayDestroy(IntPtr psa);

    [DllImport("ole32.dll", EntryPoint = "CoInitializeEx")]
    public static extern int CoInitializeEx(IntPtr pvReserved, COMInitOption coInit);

    [DllImport("ole32.dll", EntryPoint = "CoUninitialize")]
    public static extern void CoUninitialize();

    public static unsafe object CreateSafeArray(OleVarType varType, params int[] dim)
    {
      // dim holds one lower/upper pair per dimension, so an odd length cannot be split into
      // bounds.
      if ((dim.Length % 2) != 0)
      {
        throw new Exception("Invalide Dim param of create SafeArray");
      }

      int dimLen = dim.Length / 2;
      tagSAFEARRAYBOUND[] rgsabound = new tagSAFEARRAYBOUND[dimLen];

      for (int i = 0; i < dimLen; i++)
      {
        rgsabound[i].lLbound = dim[i * 2];
        // The count is upper minus lower, so the pair (0, 5) gives 5 elements indexed 0 to 4; the
        // upper bound is exclusive.
        rgsabound[i].cElements = (uint)(dim[i * 2 + 1] - dim[i * 2]);
      }

      IntPtr pVarArray = SafeArrayCreate(varType, dimLen, rgsabound);

      OleVariant v = default(OleVariant);
      // The varArray flag tells the marshaller that the payload is a SAFEARRAY pointer whose
      // elements are of varType.
      v.varType = varType | OleVarType.varArray;
      v.VarArrayRef = pVarArray;

      object obj = Marshal.GetObjectForNativeVariant((IntPtr)(&v));
      // The marshaller has already copied the contents into a managed array, so the native array
      // can be destroyed here.
      SafeArrayDestroy(pVarArray);
      return obj;
    }
  }
}
