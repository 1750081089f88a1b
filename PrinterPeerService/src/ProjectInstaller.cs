using System.Collections.Generic;
using System.Security.Principal;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;

namespace PrinterPeerService
{
	/// <summary>
	/// RunInstaller(true) lets installer tools find this class. The service name set below must
	/// equal the one in PrinterPeerService.InitializeComponent, or registration won't match.
	/// </summary>
	[RunInstaller(true)]
	public class ProjectInstaller : System.Configuration.Install.Installer
	{
		private ServiceProcessInstaller ServiceProcessInstaller;
		private ServiceInstaller ServiceInstaller;
		private System.ComponentModel.Container components = null;
		
		public ProjectInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
			this.ServiceInstaller = new System.ServiceProcess.ServiceInstaller();
			// 
			// ServiceProcessInstaller
			// 
			this.ServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.ServiceProcessInstaller.Password = null;
			this.ServiceProcessInstaller.Username = null;
			// 
			// ServiceInstaller
			// 
			this.ServiceInstaller.ServiceName = "Printer Peer Service";
			this.ServiceInstaller.StartType = ServiceStartMode.Automatic;
			// 
			// ProjectInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.ServiceProcessInstaller, this.ServiceInstaller });
		}
		#endregion Component Designer generated code

	}
}
