using System;
using System.Text;
using System.Net.Sockets;

namespace CustomLibraries.Threading
{
    public class CustomSocket
    {
        private DateTime _TimeLastAccess;
        public DateTime TimeLastAccess
        {
            get { return _TimeLastAccess; }
            set { _TimeLastAccess = value; }
        }

        public Socket Client
        {
            get { return _clientSocket; }
            set { _clientSocket = value; }
        }
        private Socket _clientSocket = null;
        private string _ticket = string.Empty;
        private string _clientIP = null;

        public CustomSocket(string host, int port, string ticket, string clientIP = null, int timeoutConnect = 1000)
        {

            this._TimeLastAccess = DateTime.Now;
            this._ticket = ticket;
            this._clientIP = clientIP;


            _clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            Client.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, 1);
            Client.ReceiveTimeout = 10000;
            Client.SendTimeout = 10000; 
            
            try
            {
                // Do an Async connect, and wait... 
                IAsyncResult result = _clientSocket.BeginConnect(host, port, null, null);
                bool success = result.AsyncWaitHandle.WaitOne(timeoutConnect, true);

                // The wait handle is also signalled when the connect fails, so Connected is
                // checked as well as the timeout.
                if (!success || !_clientSocket.Connected)
                {
                    throw new Exception("Nao foi possivel conectar: " + host);
                }
            }
            catch (Exception ex)
            {
                // Closing here keeps a failed or timed-out connect from leaving the socket open.
                _clientSocket.Close();
                throw ex;
            }


            string auth = Autentica();
            // Only a null ticket, which sends nothing, ends construction here with no accept check;
            // an empty reply from a server that closed without sending is refused below.
            if (_ticket == null) return;

            if (!auth.StartsWith("OK") && !auth.StartsWith("TICKET BILLING IS OFF"))
            {
                _clientSocket.Close();
                throw new Exception("Autenticacao Invalida!");
            }
        }

        public string Autentica()
        {
            if (_ticket == null) return string.Empty; 

            string result;
            byte[] buf = new byte[100];
            int nbytes = 0;
            try
            {
                result = "TICKET " + _ticket;
                if (_clientIP != null) result += " " + _clientIP;

                Client.Send(System.Text.Encoding.GetEncoding(1252).GetBytes(result));
                // Reads until the reply ends with a line feed, the server closes or 100 bytes have
                // come; a longer reply is cut, and silence past ReceiveTimeout throws.
                int lidos;
                do
                {
                    lidos = Client.Receive(buf, nbytes, 100 - nbytes, SocketFlags.None); // espera a msg de autenticacao ou encerra
                    nbytes += lidos;
                }
                while (lidos > 0 && nbytes < 100 && buf[nbytes - 1] != '\n');
            }
            catch (Exception ex) { Client.Close(); throw new Exception(ex.Message); }
            return Encoding.ASCII.GetString(buf, 0, nbytes);
        }

    }
}
