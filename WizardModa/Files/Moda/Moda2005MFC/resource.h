// resource.h: the identifiers of ModaMFC.rc.

#define IDD_MODAMFC_DIALOG 102
#define IDR_MAINFRAME 128
#define IDC_STATUS 1000
