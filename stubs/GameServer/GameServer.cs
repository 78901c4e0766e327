// Stand-in for the online game server, not the server: listens on 127.0.0.1 at the port it is given
// and prints each message the game sends, split by its length byte.
using System;
using System.Net;
using System.Net.Sockets;

public static class GameServer
{
	public static void Main(string[] args)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("listening on " + listener.LocalEndpoint);
		while(true)
		{
			using(Socket game = listener.AcceptSocket())
			{
				byte[] message = new byte[256];
				while(Read(game, message, 0, 1) && Read(game, message, 1, message[0] - 1))
				{
					if(message[1] == 11)
					{
						Console.WriteLine("kill: attacker {0}, kicked {1}", message[2], message[3]);
					}
					else if(message[1] == 12)
					{
						Console.WriteLine("KO: finisher {0}, attacker {1}, kicked {2}", message[2], message[3], message[4]);
					}
					else
					{
						Console.WriteLine("message: " + BitConverter.ToString(message, 0, message[0]));
					}
				}
			}
		}
	}

	// Fills count bytes from offset; false once the game has closed the connection.
	static bool Read(Socket game, byte[] buffer, int offset, int count)
	{
		for(int n = 0; count > 0; offset += n, count -= n)
		{
			n = game.Receive(buffer, offset, count, SocketFlags.None);
			if(n == 0)
			{
				return false;
			}
		}
		return true;
	}
}
