using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;

namespace AutomationManager.Common.IPC
{
    /// <summary>
    /// Pipe to use as a server in inter-process communication.
    /// </summary>
    public sealed class InterProcessPipeServer : InterProcessPipe
    {
        private readonly NamedPipeServerStream _server;

        #region Constructor

        /// <summary>
        /// Used to create a server pipe instance.
        /// </summary>
        internal InterProcessPipeServer(string pipeName, IdentityReference allowedIdentity) : base(StartPipeServer(pipeName, allowedIdentity))
        {
            // The cast always succeeds because StartPipeServer always returns a
            // NamedPipeServerStream.
            _server = (NamedPipeServerStream)Pipe;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Blocks the current thread until a client connects to the pipe.
        /// </summary>
        public void WaitForClient()
        {
            _server.WaitForConnection();
        }

        /// <summary>
        /// Blocks the current thread until a client connects to the pipe
        /// or until the timeout elapses when it will return false.
        /// </summary>
        /// <param name="timeout">The maximum amount of to wait for a client to connect.</param>
        /// <returns>True if a client connection was established, false if it timed out.</returns>
        public bool WaitForClient(TimeSpan timeout)
        {
            return WaitOnDedicatedThread(WaitForClient, timeout);
        }

        #endregion

        #region Private methods

        // ReSharper disable once SuggestBaseTypeForParameter - we want to accept any principal.
        private static PipeStream StartPipeServer(string pipeName, IdentityReference allowedIdentity)
        {
            if (pipeName == null)
            {
                throw new ArgumentNullException("pipeName");
            }

            if (allowedIdentity == null)
            {
                throw new ArgumentNullException("allowedIdentity");
            }

            // We should deny the 'Network Service' group members (excluding 'Local System').
            var deniedIdentity = new SecurityIdentifier(
                WellKnownSidType.NetworkServiceSid,
                null
            );
            // Authorize the client's identity
            var security = new PipeSecurity();
            // Deny entries take precedence over allow entries. If allowedIdentity is a member of
            // NetworkService, it is still refused access.
            security.AddAccessRule(new PipeAccessRule(deniedIdentity, PipeAccessRights.FullControl, AccessControlType.Deny));
            security.AddAccessRule(new PipeAccessRule(allowedIdentity, PipeAccessRights.ReadWrite, AccessControlType.Allow));

            // maxNumberOfServerInstances is 1, so creating the same pipe name a second time fails
            // with IOException while the first instance is open.
            return new NamedPipeServerStream(
                pipeName,
                PipeDirection.InOut,
                1,
                PipeTransmissionMode.Message,
                PipeOptions.Asynchronous, // needed so that we can use e.g. read timeouts
                0, // no IO buffers needed as we're using our own
                0,
                security,
                HandleInheritability.None
            )
            {
                // NOTE: Pipe does not need to impersonate client thereby allowing full control 
                // over every aspect of the server named pipe. 

                ReadMode = PipeTransmissionMode.Message
            };
        }

        #endregion
    }
}
