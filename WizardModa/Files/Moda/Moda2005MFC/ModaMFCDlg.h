// ModaMFCDlg.h: the dialog, which connects to the simulation through the Moda library.

#pragma once

#include "ModaCPP.h"

class CModaMFCDlg : public CDialog
{
public:
	CModaMFCDlg(CWnd* pParent = NULL);
	virtual ~CModaMFCDlg();

	enum { IDD = IDD_MODAMFC_DIALOG };

protected:
	HICON m_hIcon;
	ModaCPP::Connection *m_pConnection;

	virtual BOOL OnInitDialog();
	DECLARE_MESSAGE_MAP()
};
