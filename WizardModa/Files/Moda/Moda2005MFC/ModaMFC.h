// ModaMFC.h: the application, which shows its dialog.

#pragma once

#include "resource.h"

class CModaMFCApp : public CWinApp
{
public:
	virtual BOOL InitInstance();
};

extern CModaMFCApp theApp;
