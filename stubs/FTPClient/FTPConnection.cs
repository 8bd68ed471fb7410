// Replacement for the FTPClient library, which no registry serves: only the members that
// ExcelConverter's UploadFiles calls, each handing its work to FluentFTP.
using System.Diagnostics;
using System.IO;
using FluentFTP;

namespace FTPClient
{
    public enum FTPMode
    {
        Active,
        Passive
    }

    public enum FTPFileTransferType
    {
        ASCII,
        Binary
    }

    public class FTPConnection
    {
        private FtpClient client;

        /// <summary>When true, the FTP dialogue is written to System.Diagnostics.Trace.</summary>
        public bool LogMessages { get; set; }

        /// <summary>Connects and logs in; a refused login throws.</summary>
        public void Open(string host, int port, string username, string password, FTPMode mode)
        {
            client = new FtpClient(host, username, password, port);
            client.Config.DataConnectionType = mode == FTPMode.Passive ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
            if (LogMessages)
            {
                client.LegacyLogger = (level, message) => Trace.WriteLine(message, "FTP");
            }
            client.Connect();
        }

        /// <summary>Creates the folder; one that exists already is left as it is.</summary>
        public void MakeDir(string path)
        {
            client.CreateDirectory(path);
        }

        public void SetCurrentDirectory(string path)
        {
            client.SetWorkingDirectory(path);
        }

        /// <summary>Stores the file under its own name in the current folder.</summary>
        public void SendFile(string localPath, FTPFileTransferType type)
        {
            SendFile(localPath, Path.GetFileName(localPath), type);
        }

        /// <summary>Stores the file at remotePath, replacing what is there; a failed transfer throws.</summary>
        public void SendFile(string localPath, string remotePath, FTPFileTransferType type)
        {
            client.Config.UploadDataType = type == FTPFileTransferType.Binary ? FtpDataType.Binary : FtpDataType.ASCII;
            if (client.UploadFile(localPath, remotePath, FtpRemoteExists.Overwrite) == FtpStatus.Failed)
            {
                throw new IOException("Upload of " + localPath + " to " + remotePath + " failed");
            }
        }

        public void Close()
        {
            client.Disconnect();
        }
    }
}
