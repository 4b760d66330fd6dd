// stdafx.h: the MFC headers that every source of the application includes.

#pragma once

#define VC_EXTRALEAN
#define _CRT_SECURE_NO_DEPRECATE

#include <afxwin.h>
#include <afxext.h>
