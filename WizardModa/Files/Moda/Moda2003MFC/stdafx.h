// stdafx.h: the MFC headers that every source of the application includes.

#pragma once

#define VC_EXTRALEAN

#include <afxwin.h>
#include <afxext.h>
