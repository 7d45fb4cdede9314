// A plain stand-in for the FA1010 unit, which is a device and cannot be had here. It listens on
// 127.0.0.1 where the updater connects and answers what the updater sends:
//   UPD n:\r\n          OK; an image of n bytes follows in pieces
//   TXD k: + k bytes    OK once the piece is in; with the last piece the image is written to
//                       <port>.bin in its folder, and the unit writes for WriteTime
//   POL:                Execute while writing, else Stanby
//   REB:\r\n            OK; it stops listening, refuses connections for RestartTime, then
//                       listens again
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FenveLia.FA1010.Updater.Stubs {
	public sealed class Unit : IDisposable {
		static readonly int[] Ports = { 60000, 60001, 60002, 60010 };
		static readonly TimeSpan WriteTime = TimeSpan.FromSeconds(2);
		static readonly TimeSpan RestartTime = TimeSpan.FromSeconds(3);

		readonly string folder;
		readonly List<TcpListener> listeners = new List<TcpListener>();
		DateTime writingUntil = DateTime.MinValue;
		bool disposed;

		public Unit(string folder) {
			this.folder = folder;
		}

		static void Main(string[] args) {
			var unit = new Unit(Directory.CreateDirectory(args.Length > 0 ? args[0] : ".").FullName);
			unit.Start();
			Console.WriteLine("FA1010 unit stand-in on 127.0.0.1 ports " + string.Join(", ", Ports) + "; images go to " + unit.folder);
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start() {
			lock(listeners) {
				foreach(var port in Ports) {
					var listener = new TcpListener(IPAddress.Loopback, port);
					listener.Start();
					listeners.Add(listener);
					new Thread(() => Accept(listener, port)) { IsBackground = true }.Start();
				}
			}
		}

		public void Dispose() {
			lock(listeners) {
				disposed = true;
				Stop();
			}
		}

		void Stop() {
			lock(listeners) {
				foreach(var listener in listeners)
					listener.Stop();
				listeners.Clear();
			}
		}

		void Accept(TcpListener listener, int port) {
			try {
				while(true) {
					var client = listener.AcceptTcpClient();
					new Thread(() => Serve(client, port)) { IsBackground = true }.Start();
				}
			}
			catch(SocketException) {
				// Stopped.
			}
			catch(ObjectDisposedException) {
			}
		}

		void Serve(TcpClient client, int port) {
			using(client) {
				var stream = client.GetStream();
				var received = new List<byte>();
				var image = new List<byte>();
				var chunk = new byte[65536];
				int expected = 0, pieceLeft = 0, read;
				try {
					while((read = stream.Read(chunk, 0, chunk.Length)) > 0) {
						received.AddRange(new ArraySegment<byte>(chunk, 0, read));
						while(true) {
							if(pieceLeft > 0) {
								int take = Math.Min(pieceLeft, received.Count);
								if(take == 0)
									break;
								image.AddRange(received.GetRange(0, take));
								received.RemoveRange(0, take);
								pieceLeft -= take;
								if(pieceLeft == 0) {
									if(image.Count >= expected)
										Written(port, image.ToArray());
									Answer(stream, "OK");
								}
								continue;
							}
							while(received.Count > 0 && (received[0] == '\r' || received[0] == '\n'))
								received.RemoveAt(0);
							int colon = received.IndexOf((byte)':');
							if(colon < 0)
								break;
							var command = Encoding.ASCII.GetString(received.GetRange(0, colon).ToArray()).Split(' ');
							received.RemoveRange(0, colon + 1);
							switch(command[0]) {
								case "UPD":
									expected = int.Parse(command[1]);
									image.Clear();
									Answer(stream, "OK");
									break;
								case "TXD":
									pieceLeft = int.Parse(command[1]);
									break;
								case "POL":
									Answer(stream, DateTime.Now < writingUntil ? "Execute" : "Stanby");
									break;
								case "REB":
									// The updater closes first, so the ports are free again at once.
									Answer(stream, "OK");
									Restart();
									break;
							}
						}
					}
				}
				catch(IOException) {
					// The updater closed the connection.
				}
			}
		}

		static void Answer(Stream stream, string word) {
			var bytes = Encoding.ASCII.GetBytes(word + "\r\n");
			stream.Write(bytes, 0, bytes.Length);
		}

		void Written(int port, byte[] image) {
			var path = Path.Combine(folder, port + ".bin");
			File.WriteAllBytes(path, image);
			writingUntil = DateTime.Now + WriteTime;
			Console.WriteLine("Port " + port + ": " + image.Length + " bytes written to " + path);
		}

		void Restart() {
			Console.WriteLine("Restarting");
			Stop();
			new Thread(() => {
				Thread.Sleep(RestartTime);
				lock(listeners) {
					if(!disposed) {
						Start();
						Console.WriteLine("Back after the restart");
					}
				}
			}) { IsBackground = true }.Start();
		}
	}
}
