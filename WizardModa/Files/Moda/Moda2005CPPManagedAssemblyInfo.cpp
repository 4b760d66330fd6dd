// The program's assembly attributes.

#include "stdafx.h"

using namespace System::Reflection;

[assembly:AssemblyTitleAttribute("Moda application")];
[assembly:AssemblyVersionAttribute("1.0.*")];
