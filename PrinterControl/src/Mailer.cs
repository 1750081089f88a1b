/*
 * Sends plain or HTML e-mail through one SmtpClient that the constructor builds and SetSMTPServer
 * rebuilds, so a changed server takes effect without a new Mailer. SendMessage picks the sender
 * address from the stored user name, turns any send failure into a logged error and a false
 * result, and never throws to its caller.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;

namespace PrinterControl
{
	/// <summary>
	/// Sends e-mail through the configured SMTP server.
	/// </summary>
	public class Mailer
	{
		private SmtpClient Client;
		private string UserName;

		public Mailer(string Server, string UserName, string Password, bool UseSSL, int Port)
		{
			SetSMTPServer(Server, UserName, Password, UseSSL, Port);
		}

		public void SetSMTPServer(string Server, string UserName, string Password, bool UseSSL, int Port)
		{
			this.UserName = UserName;
			// A null server name becomes an empty string, so construction itself does not fail; a
			// bad server only shows up when Send fails.
			Client = new SmtpClient(Server ?? string.Empty, Port);
			Client.EnableSsl = UseSSL;
			// Credentials are set only when a user name is given, so an empty user name sends
			// without authentication.
			if (!string.IsNullOrEmpty(UserName))
			{
				Client.Credentials = new NetworkCredential(UserName, Password);
			}
		}

		/// <summary>
		/// Returns false, and logs the error, when the message could not be sent.
		/// </summary>
		public bool SendMessage(string To, string Subject, string Body)
		{
			try
			{
				// A user name containing '@' is taken as the sender address; otherwise the sender
				// is "printerpeer@" followed by this machine's name.
				string From = (UserName != null && UserName.IndexOf('@') != -1)
					? UserName : "printerpeer@" + Environment.MachineName;
				MailMessage Message = new MailMessage(From, To, Subject, Body);
				// The body is sent as HTML only when it begins with "<html" in any letter case,
				// which is what the HTML report begins with.
				Message.IsBodyHtml = Body.StartsWith("<html", StringComparison.OrdinalIgnoreCase);
				Client.Send(Message);
				return true;
			}
			catch (Exception ex)
			{
				LogManager.WriteLine("Error sending e-mail to " + To + ": " + ex.Message,
									 EventLogEntryType.Error, 10026);
				return false;
			}
		}
	}
}
