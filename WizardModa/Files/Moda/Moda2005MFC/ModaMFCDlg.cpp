// ModaMFCDlg.cpp: the dialog, which connects to the simulation through the Moda library.

#include "stdafx.h"
#include "ModaMFC.h"
#include "ModaMFCDlg.h"

CModaMFCDlg::CModaMFCDlg(CWnd* pParent) : CDialog(CModaMFCDlg::IDD, pParent)
{
	m_hIcon = AfxGetApp()->LoadIcon(IDR_MAINFRAME);
	m_pConnection = new ModaCPP::Connection(true);
}

CModaMFCDlg::~CModaMFCDlg()
{
	m_pConnection->Disconnect();
	delete m_pConnection;
}

BEGIN_MESSAGE_MAP(CModaMFCDlg, CDialog)
END_MESSAGE_MAP()

BOOL CModaMFCDlg::OnInitDialog()
{
	CDialog::OnInitDialog();
	SetIcon(m_hIcon, TRUE);
	SetIcon(m_hIcon, FALSE);

	// The simulation's MODA server listens on TCP port 13000 of this computer.
	if (m_pConnection->Connect("127.0.0.1"))
		SetDlgItemText(IDC_STATUS, _T("Connected to the simulation. Do your program here ..."));
	else
		SetDlgItemText(IDC_STATUS, _T("Unable to connect to the simulation"));
	return TRUE;
}
