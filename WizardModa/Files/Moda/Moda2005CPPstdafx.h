// stdafx.h: the headers that every source of the program includes.

#pragma once

#include <stdio.h>
#include <tchar.h>
#include "ModaCPP.h"
