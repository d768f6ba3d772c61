/* Stand-in for Windows' ole32.dll, so that OleVariantUtils runs on Linux: only CoInitializeEx and CoUninitialize, kept per calling thread. */
#define S_OK 0
#define S_FALSE 1
#define RPC_E_CHANGED_MODE ((int)0x80010106)
#define COINIT_APARTMENTTHREADED 2

static __thread int init_count;
static __thread int apartment;

int CoInitializeEx(void *pvReserved, int coInit)
{
  if (init_count == 0)
  {
    apartment = coInit & COINIT_APARTMENTTHREADED;
    init_count = 1;
    return S_OK;
  }
  if ((coInit & COINIT_APARTMENTTHREADED) != apartment)
    return RPC_E_CHANGED_MODE;
  init_count++;
  return S_FALSE;
}

void CoUninitialize(void)
{
  if (init_count > 0)
    init_count--;
}
