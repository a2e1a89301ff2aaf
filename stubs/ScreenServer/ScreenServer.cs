// A stand-in for the screenshot server that Form1 finds and fetches from. Run as "mono ScreenServer.exe <port> <description>":
// it sends the beacon "<port>,<description>" to 127.0.0.1:17312 (UDP) once a second, and answers each HTTP GET
// on http://127.0.0.1:<port>/ with a JPEG of the screen (of the X display it runs under) captured at that moment.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

class ScreenServer
{
	static void Main(string[] args)
	{
		byte[] beacon = Encoding.ASCII.GetBytes(args[0] + "," + string.Join(" ", args, 1, args.Length - 1));
		Thread beaconThread = new Thread(() =>
		{
			UdpClient udp = new UdpClient();
			while (true)
			{
				udp.Send(beacon, beacon.Length, "127.0.0.1", 17312);
				Thread.Sleep(1000);
			}
		});
		beaconThread.IsBackground = true;
		beaconThread.Start();

		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				StreamReader request = new StreamReader(stream, Encoding.ASCII);
				while (!string.IsNullOrEmpty(request.ReadLine()))
				{
				}
				byte[] image = CaptureScreen();
				byte[] header = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: image/jpeg\r\nContent-Length: " + image.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(header, 0, header.Length);
				stream.Write(image, 0, image.Length);
			}
		}
	}

	static byte[] CaptureScreen()
	{
		Rectangle bounds = Screen.PrimaryScreen.Bounds;
		using (Bitmap screen = new Bitmap(bounds.Width, bounds.Height))
		using (MemoryStream jpeg = new MemoryStream())
		{
			using (Graphics g = Graphics.FromImage(screen))
				g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
			screen.Save(jpeg, ImageFormat.Jpeg);
			return jpeg.ToArray();
		}
	}
}
