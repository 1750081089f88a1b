/*
 * Listens on a free loopback port and answers one SMTP client with fixed replies: 220, then 250 to
 * every command, 354 for DATA and 221 for QUIT. Every command and body line goes into the Received
 * transcript.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PrinterPeer.Tests
{
	/// <summary>
	/// A one-message SMTP listener on 127.0.0.1 that keeps what it receives.
	/// </summary>
	public class SmtpSink
	{
		/// <summary>
		/// Port 0 lets the system choose a free port, which Port reads back from the bound
		/// endpoint.
		/// </summary>
		private readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
		public readonly Task<string> Received;

		public SmtpSink()
		{
			Listener.Start();
			// Listening starts in the constructor, so a client can connect as soon as the sink
			// exists.
			Received = Task.Run(() => Receive());
		}

		public int Port { get { return ((IPEndPoint)Listener.LocalEndpoint).Port; } }

		private string Receive()
		{
			using (TcpClient client = Listener.AcceptTcpClient())
			{
				NetworkStream ns = client.GetStream();
				StreamReader reader = new StreamReader(ns, Encoding.ASCII);
				StreamWriter writer = new StreamWriter(ns, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
				StringBuilder mail = new StringBuilder();
				writer.WriteLine("220 localhost");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					mail.AppendLine(line);
					if (line.StartsWith("DATA"))
					{
						writer.WriteLine("354 go on");
						// Body lines are kept until the lone "." that ends DATA, and the "."
						// itself is left out.
						while ((line = reader.ReadLine()) != null && line != ".")
						{
							mail.AppendLine(line);
						}
						writer.WriteLine("250 ok");
					}
					else if (line.StartsWith("QUIT"))
					{
						writer.WriteLine("221 bye");
						break;
					}
					else
					{
						writer.WriteLine("250 ok");
					}
				}
				// The listener stops after the first connection, so each sink receives only one
				// message.
				Listener.Stop();
				return mail.ToString();
			}
		}
	}
}
