// A Moda console program: it connects to the running simulation (the MODA server, on TCP port
// 13000 of this computer), prints the simulation time and disconnects.

#include "stdafx.h"

int _tmain(int argc, _TCHAR* argv[])
{
	ModaCPP::Connection *connection=new ModaCPP::Connection(true);
	if(connection->Connect("127.0.0.1"))
	{
		printf("Connected, simulation time: %u ms\n", connection->GetTime());

		// Do your program here ...

		connection->Disconnect();
	}
	else
		printf("Unable to connect to the simulation\n");
	delete connection;
	return 0;
}
