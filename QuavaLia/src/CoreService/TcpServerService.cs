/*
 * Runs a TCP listener bound to the loopback address that accepts clients asynchronously, reads one
 * request per connection into a per-client buffer, and passes the decoded text to OperatorFactory
 * to pick a BaseOperator. Each accepted socket is wrapped in ConnectedClient, which owns the
 * receive buffer and closes the socket when setup or reading fails. Once an operator is found, the
 * socket is handed to it and Execute is called, so from then on the operator decides when to reply
 * and disconnect. RunServer must run before any client can connect, and StopServer closes the
 * listener, which ends the accept loop.
 */
using QuavaLia.Operator;
using QuavaLia.Service;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace QuavaLia.CoreService
{
    internal class ConnectedClient
    {
        /// <summary>
        /// Each client gets its own buffer of this many bytes. DataReceived does not start another
        /// receive, so only the bytes of the first read are parsed.
        /// </summary>
        private const int BufferSize = 1024000;

        public Socket clientSocket { get; }
        public byte[] buffer { get; }
        public ConnectedClient(Socket newSocket)
        {
            clientSocket = newSocket;
            buffer = new byte[BufferSize];
        }
        /// <summary>
        /// Zeroes every byte, so a later decode that trims trailing '\0' characters sees only newly
        /// received data.
        /// </summary>
        public void ClearBuffer()
        {
            Array.Clear(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// Shutdown or Disconnect can throw if the peer has already reset the connection or the
        /// socket was disposed. Those exceptions are swallowed, and Close runs in finally either
        /// way.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                clientSocket.Shutdown(SocketShutdown.Both);
                clientSocket.Disconnect(false);
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                clientSocket.Close();
            }
        }
    }

    public class TcpServerService
    {
        /// <summary>
        /// The endpoint uses IPAddress.Loopback, so only processes on the same machine can connect
        /// to this port.
        /// </summary>
        private const int Port = 60000;
        /// <summary>
        /// This is the backlog passed to Listen: the number of pending connections that can queue
        /// before they are accepted.
        /// </summary>
        private const int MaxSocketListen = 500;
        private readonly Socket _serverSocket;
        private readonly IPEndPoint _ipEndPoint;

        /// <summary>
        /// Lazy builds one shared instance the first time Instance is read. The public constructor
        /// still allows separate instances, and each one has its own socket.
        /// </summary>
        private static readonly Lazy<TcpServerService> _instance = new Lazy<TcpServerService>(() => { return new TcpServerService(); });
        public static TcpServerService Instance
        {
            get { return _instance.Value; }
        }
        public TcpServerService()
        {
            _serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _ipEndPoint = new IPEndPoint(IPAddress.Loopback, Port);
        }
        /// <summary>
        /// Bind must succeed before Listen and BeginAccept. If the loopback port is already taken,
        /// Bind throws and no accept is started.
        /// </summary>
        public void RunServer()
        {
            _serverSocket.Bind(_ipEndPoint);
            _serverSocket.Listen(MaxSocketListen);
            _serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), null);
            LogService.Instance.WriteLog($"서버시작, {_ipEndPoint.Address}:{_ipEndPoint.Port}");
        }
        /// <summary>
        /// Shutdown on a listening socket may throw SocketException, which is swallowed, and Close
        /// in finally releases the port. Closing makes the pending EndAccept throw
        /// ObjectDisposedException, which AcceptCallback treats as the signal to stop.
        /// </summary>
        public void StopServer()
        {

            try
            {
                _serverSocket.Shutdown(SocketShutdown.Both);
                _serverSocket.Disconnect(true);
            }
            catch (SocketException) { }
            finally
            {
                _serverSocket.Close();
            }
        }

        /// <summary>
        /// Completes one accept and calls BeginAccept again before setting up the client, so new
        /// connections are accepted while this one is prepared. Any accept failure other than
        /// disposal also calls BeginAccept again, so one bad connection does not end the loop.
        /// </summary>
        private void AcceptCallback(IAsyncResult asyncResult)
        {
            Socket clientSocket;
            try
            {
                clientSocket = _serverSocket.EndAccept(asyncResult);
            }
            catch (ObjectDisposedException)
            {
                // The listening socket was closed by StopServer; stop accepting.
                return;
            }
            catch
            {
                _serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), null);
                return;
            }
            _serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), null);

            ConnectedClient connectedClient = new ConnectedClient(clientSocket);
            LogService.Instance.WriteLog($"신규 클라이언 연결, {connectedClient.clientSocket.RemoteEndPoint}");
            try
            {
                // The whole buffer is offered to a single receive, and DataReceived gets the
                // ConnectedClient back through AsyncState. If BeginReceive throws, no callback
                // will run, so the client is closed here.
                connectedClient.clientSocket.BeginReceive(connectedClient.buffer, 0, connectedClient.buffer.Length, SocketFlags.None, new AsyncCallback(DataReceived), connectedClient);
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog(string.Empty, e);
                connectedClient.Disconnect();
            }
        }

        /// <summary>
        /// Any exception, including one from EndReceive on a reset connection, lands in the final
        /// catch and closes the client.
        /// </summary>
        private void DataReceived(IAsyncResult asyncResult)
        {
            ConnectedClient clientData = (ConnectedClient)asyncResult.AsyncState;

            try
            {
                //Disonnected
                if (clientData.clientSocket.EndReceive(asyncResult) <= 0)
                {
                    // A zero byte count means the peer closed its side, so there is no request to
                    // handle.
                    clientData.Disconnect();
                    return;
                }

                StringBuilder requestData = new StringBuilder();
                // The whole buffer is decoded, not just the received count, and trailing '\0'
                // characters are trimmed. For example, a 20-byte request leaves 1,023,980 zero
                // bytes in a fresh buffer, and TrimEnd removes them.
                requestData.Append(Encoding.Default.GetString(clientData.buffer).TrimEnd('\0'));
                LogService.Instance.WriteLog($"Data Received from {clientData.clientSocket.RemoteEndPoint}>{Environment.NewLine}{requestData.ToString()}");

                OperatorFactory operatorFactory = new OperatorFactory();
                // CreateOperator receives the raw request text. A null result means no operator
                // matched, and the connection is closed without a reply.
                BaseOperator baseOperator = operatorFactory.CreateOperator(requestData.ToString());
                if (baseOperator == null)
                {
                    LogService.Instance.WriteLog("유효한 Operator 없음");
                    clientData.Disconnect();
                    return;
                }
                // For the operators shown, Execute starts a task and returns at once, and the
                // operator's own Disconnect closes this socket when its work ends.
                baseOperator.SetClientSocket(clientData.clientSocket);
                baseOperator.Execute();

            }
            catch
            {
                clientData.Disconnect();
            }
        }
    }
}
