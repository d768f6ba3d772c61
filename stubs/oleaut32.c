/* Stand-in for Windows' oleaut32.dll, so that OleVariantUtils runs on Linux: only SafeArrayCreate and SafeArrayDestroy, as OleVariantUtils declares them. */
#include <stdlib.h>

typedef struct { unsigned int cElements; int lLbound; } SAFEARRAYBOUND;

typedef struct
{
  unsigned short cDims;
  unsigned short fFeatures;
  unsigned int cbElements;
  unsigned int cLocks;
  void *pvData;
  SAFEARRAYBOUND rgsabound[1];
} SAFEARRAY;

/* bytes of one element of type vt (OleVarType's numbers); 0 for a type an array can't hold */
static unsigned int element_size(unsigned short vt)
{
  switch (vt)
  {
    case 16: case 17: return 1;                       /* I1, UI1 */
    case 2: case 11: case 18: return 2;               /* I2, BOOL, UI2 */
    case 3: case 4: case 10: case 19: return 4;       /* I4, R4, ERROR, UI4 */
    case 5: case 6: case 7: case 20: return 8;        /* R8, CY, DATE, I8 */
    case 8: case 9: case 13: return sizeof(void *);   /* BSTR, DISPATCH, UNKNOWN */
    case 12: return 8 + 2 * sizeof(void *);           /* VARIANT */
    default: return 0;
  }
}

SAFEARRAY *SafeArrayCreate(unsigned short vt, int cDims, const SAFEARRAYBOUND *rgsabound)
{
  unsigned int size = element_size(vt);
  size_t count = 1;
  SAFEARRAY *psa;
  int i;

  if (size == 0 || cDims <= 0)
    return NULL;
  psa = calloc(1, sizeof(SAFEARRAY) + (cDims - 1) * sizeof(SAFEARRAYBOUND));
  if (psa == NULL)
    return NULL;
  psa->cDims = (unsigned short)cDims;
  psa->cbElements = size;
  for (i = 0; i < cDims; i++)
  {
    psa->rgsabound[i] = rgsabound[i];
    count *= rgsabound[i].cElements;
  }
  psa->pvData = calloc(count ? count : 1, size);
  if (psa->pvData == NULL)
  {
    free(psa);
    return NULL;
  }
  return psa;
}

/* frees the data and the descriptor; E_INVALIDARG for no array */
int SafeArrayDestroy(SAFEARRAY *psa)
{
  if (psa == NULL)
    return (int)0x80070057;
  free(psa->pvData);
  free(psa);
  return 0;
}
