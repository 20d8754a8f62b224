/*
 * Defines the common shape of a request handler. The accepted socket is supplied through
 * SetClientSocket, the subclass parses the request text, Execute does the work, and SendResponse
 * writes the reply. Disconnect closes the supplied socket and is shared by every subclass.
 */
using System.Net.Sockets;

namespace QuavaLia.Operator
{
    public abstract class BaseOperator
    {
        protected Socket _clientSocket;
        protected string _from;
        protected string _command;
        /// <summary>
        /// This defaults to false. Subclasses that reply set it to true in their constructor, and
        /// their RunWork checks it before sending.
        /// </summary>
        protected bool _needResponse;

        protected BaseOperator()
        {
            _clientSocket = null;
            _from = string.Empty;
            _command = string.Empty;
            _needResponse = false;
        }
        public void SetClientSocket(Socket socket)
        {
            _clientSocket = socket;
        }
        public abstract void ParseRequestData(string requestData);

        public abstract void Execute();

        /// <summary>
        /// Safe to call before a socket is set; the socket is closed even when the peer has
        /// already reset the connection.
        /// </summary>
        public void Disconnect()
        {
            if(_clientSocket != null)
            {
                try
                {
                    _clientSocket.Shutdown(SocketShutdown.Both);
                    _clientSocket.Disconnect(true);
                }
                catch (SocketException) { }
                catch (System.ObjectDisposedException) { }
                finally
                {
                    _clientSocket.Close();
                }
            }
        }

        public abstract bool SendResponse();
    }
}
