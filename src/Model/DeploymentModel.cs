using System;
using System.Xml.Serialization;

namespace SyreVan.Deployment.Client.Model
{
    /// <summary>A legal text (html) the user must accept before installing.</summary>
    public class LegalText
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlText]
        public string Html { get; set; }
    }

    public class DeploymentError
    {
        public DeploymentError(string message, bool critical)
        {
            Message = message;
            Critical = critical;
        }

        public string Message { get; }
        public bool Critical { get; }
    }

    /// <summary>A failed download. Cancel starts true; a handler clears it to try again.</summary>
    public class DownloadExceptionEventArgs : EventArgs
    {
        public DownloadExceptionEventArgs(string address, Exception exception)
        {
            Address = address;
            Exception = exception;
        }

        public string Address { get; }
        public Exception Exception { get; }
        public bool Cancel { get; set; } = true;
    }

    /// <summary>The inventory needs a newer installer, which InstallersUrl offers.</summary>
    public class ObsoleteInstallerException : Exception
    {
        public ObsoleteInstallerException(string installersUrl)
            : base("A newer installer is needed: " + installersUrl)
        {
            InstallersUrl = installersUrl;
        }

        public string InstallersUrl { get; }
    }
}
