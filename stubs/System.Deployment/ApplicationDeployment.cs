// Stand-in for ClickOnce (System.Deployment.Application), which Mono does not have: only the
// members that the program calls. This program is never network-deployed here.
using System;

namespace System.Deployment.Application
{
    public class ApplicationDeployment
    {
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Aplikace nebyla nainstalována přes ClickOnce."); }
        }

        public UpdateCheckInfo CheckForDetailedUpdate()
        {
            throw new InvalidDeploymentException("Aplikace nebyla nainstalována přes ClickOnce.");
        }

        public bool Update()
        {
            throw new InvalidDeploymentException("Aplikace nebyla nainstalována přes ClickOnce.");
        }
    }

    public class UpdateCheckInfo
    {
        public bool UpdateAvailable { get; private set; }
        public bool IsUpdateRequired { get; private set; }
        public Version MinimumRequiredVersion { get; private set; }
    }

    public class DeploymentException : SystemException
    {
        public DeploymentException(string message) : base(message) { }
    }

    public class DeploymentDownloadException : DeploymentException
    {
        public DeploymentDownloadException(string message) : base(message) { }
    }

    public class InvalidDeploymentException : DeploymentException
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }
}
