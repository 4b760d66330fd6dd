// ModaMFC.cpp: the application, which shows its dialog.

#include "stdafx.h"
#include "ModaMFC.h"
#include "ModaMFCDlg.h"

CModaMFCApp theApp;

BOOL CModaMFCApp::InitInstance()
{
	CWinApp::InitInstance();

	CModaMFCDlg dlg;
	m_pMainWnd = &dlg;
	dlg.DoModal();

	// The dialog is closed: end the application.
	return FALSE;
}
