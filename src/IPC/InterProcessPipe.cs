using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.ExceptionServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AutomationManager.Common.IPC
{
    /// <summary>
    /// Abstract class for creating a pipe used for inter-process communication.
    /// </summary>
    public abstract class InterProcessPipe : IDisposable
    {
        /// <summary>
        /// The prefix is prepended by both Connect and Create, so client and server names always
        /// match.
        /// </summary>
        private const string Prefix = "AM_"; // To avoid using the user-controlled parts of the pipe name.
        /// <summary>
        /// This is only the chunk size per read. ReadBytes loops until IsMessageComplete, so longer
        /// messages arrive in several chunks and are joined.
        /// </summary>
        private const int BufferSize = 2048; // Received messages are limited in length to this many bytes.

        /// <summary>
        /// The pipe itself.
        /// </summary>
        protected PipeStream Pipe { get; private set; }

        /// <summary>
        /// Used to create a simple IPC pipe abstraction.
        /// </summary>
        /// <param name="pipe">Pipe to use for the communication.</param>
        protected InterProcessPipe(PipeStream pipe)
        {
            if (pipe == null)
            {
                throw new ArgumentNullException("pipe");
            }
            Pipe = pipe;
        }

        #region Public methods

        /// <summary>
        /// Reads a message from the pipe using UTF-8 encoding.
        /// </summary>
        /// <returns>The message read.</returns>
        /// <exception cref="FormatException">If the message is not a valid UTF-8 string.</exception>
        public string ReadMessage()
        {
            return ReadMessage(Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Reads a message from the pipe using UTF-8 encoding.
        /// If it times out before receiving a message, returns null.
        /// </summary>
        /// <param name="timeout">The maximum amount of to wait for a message.</param>
        /// <returns>The message read or null if no message arrived in time.</returns>
        /// <exception cref="FormatException">If the message is not a valid UTF-8 string.</exception>
        public string ReadMessage(TimeSpan timeout)
        {
            // A zero or negative timeout is rejected. The only negative value allowed is
            // InfiniteTimeSpan, which is -1 ms.
            if (timeout <= TimeSpan.Zero && timeout != Timeout.InfiniteTimeSpan)
            {
                throw new ArgumentOutOfRangeException("timeout");
            }

            byte[] bytes = ReadBytes(timeout);
            if (bytes == null)
            {
                return null;
            }
            try
            {
                // The default UTF8 encoding replaces invalid bytes instead of throwing, so this
                // catch may never run.
                return Encoding.UTF8.GetString(bytes);
            }
            catch (ArgumentException e)
            {
                throw new FormatException("Message is not a UTF-8 string.", e);
            }
        }

        /// <summary>
        /// Sends a message to the client using UTF-8 encoding.
        /// </summary>
        /// <param name="message"></param>
        public void SendMessage(string message)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // An empty string sends a zero-length message. On the reading side that looks like a
            // closed pipe, which disposes the pipe.
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            SendBytes(bytes);
        }

        /// <summary>
        /// Blocks the current thread until the last sent message has been read by the other end.
        /// </summary>
        public void WaitForMessageRead()
        {
            // WaitForPipeDrain is supported only on Windows. It returns after the peer has read
            // every byte, not just the last message.
            Pipe.WaitForPipeDrain();
        }

        /// <summary>
        /// Blocks the current thread until the last sent message has been read by the other end,
        /// or until the timeout elapses when it will return false.
        /// </summary>
        /// <param name="timeout">The maximum amount of to wait for the message to be read.</param>
        /// <returns>True if the message was read in time, false if it timed out.</returns>
        public bool WaitForMessageRead(TimeSpan timeout)
        {
            return WaitOnDedicatedThread(WaitForMessageRead, timeout);
        }

        /// <summary>
        /// Closes any resources associated with the pipe.
        /// </summary>
        public void Dispose()
        {
            // Dispose could be called multiple times, so we shouldn't throw in here.
            try
            {
                Pipe.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a client IPC pipe with the specified name that can connect to a compatible server.
        /// Blocks until it connects.
        /// </summary>
        /// <param name="pipeName">The name of the pipe.</param>
        /// <returns>A client pipe that allows this process to talk to a server process.</returns>
        public static InterProcessPipeClient Connect(string pipeName)
        {
            return Connect(pipeName, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Creates a client IPC pipe with the specified name that can connect to a compatible server
        /// or returns null if a connection couldn't be established due to a timeout within the specified time .
        /// Blocks until a connection is made or a timeout happens. 
        /// </summary>
        /// <param name="pipeName">The name of the pipe to create.</param>
        /// <param name="timeout">Time to attempt connection for.</param>
        /// <returns>A client pipe that allows this process to talk to a server process, or null if a connection wasn't established in time.</returns>
        public static InterProcessPipeClient Connect(string pipeName, TimeSpan timeout)
        {
            if (pipeName == null)
            {
                throw new ArgumentNullException("pipeName");
            }

            if (string.IsNullOrWhiteSpace(pipeName))
            {
                throw new ArgumentOutOfRangeException("pipeName", pipeName, "The pipe name cannot be empty or whitespace.");
            }

            return new InterProcessPipeClient(Prefix + pipeName, timeout);
        }

        /// <summary>
        /// Creates a server IPC pipe with the specified name.
        /// </summary>
        /// <param name="pipeName"></param>
        /// <returns>A server pipe that allows this process to talk to a client process.</returns>
        /// <param name="allowedIdentity">Pipe identity allowed to connect (e.g. Network Service)</param>
        public static InterProcessPipeServer Create(string pipeName, IdentityReference allowedIdentity)
        {
            if (pipeName == null)
            {
                throw new ArgumentNullException("pipeName");
            }

            if (string.IsNullOrWhiteSpace(pipeName))
            {
                throw new ArgumentOutOfRangeException("pipeName", pipeName, "The pipe name cannot be empty or whitespace.");
            }

            if (allowedIdentity == null)
            {
                throw new ArgumentNullException("allowedIdentity");
            }

            return new InterProcessPipeServer(Prefix + pipeName, allowedIdentity);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Performs a blocking action on a dedicated low-priority thread.
        /// If it times out before completing, returns false.
        /// Wraps TaskCompletionSource, which would block the TaskScheduler in blocking actions.
        /// TCS requires dedicated threads to finish such actions.
        /// </summary>
        /// <param name="action">Action that performs a blocking operation.</param>
        /// <param name="timeout">Time for the action to finish in.</param>
        /// <returns>True if the action completed in time, false otherwise (or if it threw an exception).</returns>
        protected bool WaitOnDedicatedThread(Action action, TimeSpan timeout)
        {
            var completion = new TaskCompletionSource<bool>();
            var thread = new Thread(BlockingActionThreadEntryPoint)
            {
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };
            thread.Start(new BlockingThreadParams(action, completion));
            // On timeout the worker is aborted, which cannot interrupt a thread blocked inside a
            // native pipe call. Because the worker is a background thread, it will not keep the
            // process alive.
            bool completed = thread.Join(timeout);

            if (!completed)
            {
                try
                {
                    thread.Abort();
                }
                catch (ThreadStartException)
                {
                    // Ignored.
                }
                return false;
            }

            // Completion is checked only after Join returns true, so the task has already been
            // set.
            if (completion.Task.Exception == null)
            {
                return true;
            }

            // Flatten merges nested AggregateExceptions, and the action's own exception becomes
            // the InnerException.
            Exception exception = completion.Task.Exception.Flatten();

            // In this particular case, only take the processing exception to rethrow.
            if (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            // Preserve the stack trace using this trick.
            ExceptionDispatchInfo.Capture(exception).Throw();
            // This line is never reached because Throw always throws; it exists to satisfy the
            // compiler's return-path check.
            throw exception;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Holds data for the BlockingActionThreadEntryPoint method.
        /// </summary>
        private sealed class BlockingThreadParams
        {
            public BlockingThreadParams(Action action, TaskCompletionSource<bool> tcs)
            {
                if (action == null)
                {
                    throw new ArgumentNullException("action");
                }
                if (tcs == null)
                {
                    throw new ArgumentNullException("tcs");
                }

                Action = action;
                Completion = tcs;
            }

            public Action Action { get; private set; }
            public TaskCompletionSource<bool> Completion { get; private set; }
        }

        /// <summary>
        /// Reads the raw bytes using the pipe.
        /// </summary>
        private byte[] ReadBytes(TimeSpan timeout)
        {
            var buffer = new byte[BufferSize];
            using (var collector = new MemoryStream())
            using (var cancelToken = new CancellationTokenSource())
            {
                // Set cancellation after the timeout has elapsed.
                if (timeout != Timeout.InfiniteTimeSpan)
                {
                    // The CancellationTokenSource covers the whole read across all chunks, not
                    // each chunk separately.
                    cancelToken.CancelAfter(timeout);
                }
                do
                {
                    Task<int> readTask = Pipe.ReadAsync(buffer, 0, buffer.Length, cancelToken.Token);
                    try
                    {
                        int justRead = readTask.GetAwaiter().GetResult(); // will block until completed or timed out.
                        // A zero-byte read means the other end closed the pipe. The pipe is
                        // disposed and ObjectDisposedException is thrown.
                        if (justRead == 0)
                        {
                            // Server has closed the pipe.
                            CloseAndThrow();
                        }
                        collector.Write(buffer, 0, justRead);
                    }
                    catch (OperationCanceledException)
                    {
                        return null; // Timeout.
                    }
                } while (!Pipe.IsMessageComplete);

                return collector.ToArray();
            }
        }

        /// <summary>
        /// Sends the raw bytes using the pipe.
        /// </summary>
        private void SendBytes(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            Pipe.Write(bytes, 0, bytes.Length);
            // In message mode, each Write call is sent as one whole message.
            Pipe.Flush();
        }

        /// <summary>
        /// Closes the pipe and throws an exception.
        /// </summary>
        private void CloseAndThrow()
        {
            Dispose();
            throw new ObjectDisposedException(string.Empty, "Cannot access a closed pipe.");
        }

        /// <summary>
        /// A thread wrapper for the blocking action.
        /// </summary>
        private void BlockingActionThreadEntryPoint(object obj)
        {
            var data = obj as BlockingThreadParams;
            if (data == null)
            {
                throw new ArgumentOutOfRangeException("obj", "The dedicated waiter thread must be passed a BlockingThreadParams parameter.");
            }
            try
            {
                data.Action.Invoke();
                data.Completion.TrySetResult(true);
            }
            catch (ThreadAbortException)
            {
                // An aborted action records false instead of an exception. The timeout branch has
                // already returned by then.
                data.Completion.TrySetResult(false);
            }
            catch (Exception e)
            {
                data.Completion.TrySetException(e);
            }
        }

        #endregion
    }
}
