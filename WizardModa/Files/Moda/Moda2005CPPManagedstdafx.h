// stdafx.h: the headers that every source of the program includes.

#pragma once
