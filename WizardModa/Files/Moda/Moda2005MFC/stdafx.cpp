// stdafx.cpp: builds the precompiled header of stdafx.h.

#include "stdafx.h"
