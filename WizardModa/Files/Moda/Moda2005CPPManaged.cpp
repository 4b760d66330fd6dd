// A Moda console program in C++/CLI: it connects to the running simulation (the MODA server, on
// TCP port 13000 of this computer), prints the simulation time and disconnects.

#include "stdafx.h"

using namespace System;

int main(array<System::String ^> ^args)
{
	Moda::Connection ^connection=gcnew Moda::Connection(true);
	if(connection->Connect("127.0.0.1"))
	{
		Console::WriteLine("Connected, simulation time: {0} ms", connection->GetTime());

		// Do your program here ...

		connection->Disconnect();
	}
	else
		Console::WriteLine("Unable to connect to the simulation");
	return 0;
}
