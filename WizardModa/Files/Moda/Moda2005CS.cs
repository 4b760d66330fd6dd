using System;

namespace ModaApplication
{
    /// <summary>
    /// A Moda console program: it connects to the running simulation (the MODA server, on TCP
    /// port 13000 of this computer), prints the simulation time and disconnects.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Moda.Connection connection = new Moda.Connection(true);
            if (connection.Connect("127.0.0.1"))
            {
                Console.WriteLine("Connected, simulation time: {0} ms", connection.GetTime());

                // Do your program here ...

                connection.Disconnect();
            }
            else
                Console.WriteLine("Unable to connect to the simulation");
        }
    }
}
