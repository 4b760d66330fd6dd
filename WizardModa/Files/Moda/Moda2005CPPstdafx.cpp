// stdafx.cpp: the source that includes only the common headers.

#include "stdafx.h"
