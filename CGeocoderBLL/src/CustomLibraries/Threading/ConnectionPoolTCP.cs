using System;
using System.Collections.Generic;
using System.Threading;

namespace CustomLibraries.Threading
{
    /// <summary>
    /// Pool estatico de CustomSocket autenticados, compartilhado por todas as chamadas de
    /// CGeocoderBLL.SendCmdNew.
    /// </summary>
    public static class ConnectionPoolTCP
    {
        private static readonly object _trava = new object();
        private static readonly List<CustomSocket> _abertos = new List<CustomSocket>();
        private static readonly List<CustomSocket> _livres = new List<CustomSocket>();
        private static int _reservados = 0; // sockets sendo abertos fora da trava
        private static string _host = null;
        private static int _port;
        private static string _ticket;
        private static string _clientIP;
        private static int _maxConexoes;

        /// <summary>
        /// Abre minConexoes sockets e guarda as configuracoes para abrir mais, ate maxConexoes.
        /// Um servidor ausente ou um ticket recusado sai daqui com a mensagem do CustomSocket.
        /// </summary>
        public static void InitializeConnectionPool(string host, int port, string ticket, int minConexoes, int maxConexoes, string clientIP)
        {
            List<CustomSocket> novos = new List<CustomSocket>();
            try
            {
                for (int i = 0; i < minConexoes; i++)
                    novos.Add(new CustomSocket(host, port, ticket, clientIP));
            }
            catch (Exception)
            {
                foreach (CustomSocket s in novos) s.Client.Close();
                throw;
            }

            lock (_trava)
            {
                _host = host;
                _port = port;
                _ticket = ticket;
                _clientIP = clientIP;
                _maxConexoes = maxConexoes;
                _abertos.AddRange(novos);
                _livres.AddRange(novos);
                Monitor.PulseAll(_trava);
            }
        }

        /// <summary>
        /// Entrega um socket livre; sem nenhum livre abre outro enquanto houver vaga, senao
        /// espera ate timeout milissegundos que um volte ao pool.
        /// </summary>
        public static CustomSocket GetSocket(int timeout)
        {
            DateTime limite = DateTime.Now.AddMilliseconds(timeout);
            string host, ticket, clientIP;
            int port;
            lock (_trava)
            {
                while (true)
                {
                    if (_host == null)
                        throw new Exception("Pool de conexoes nao inicializado!");
                    if (_livres.Count > 0)
                    {
                        CustomSocket livre = _livres[_livres.Count - 1];
                        _livres.RemoveAt(_livres.Count - 1);
                        return livre;
                    }
                    if (_abertos.Count + _reservados < _maxConexoes)
                        break;
                    int resta = (int)(limite - DateTime.Now).TotalMilliseconds;
                    if (resta <= 0 || !Monitor.Wait(_trava, resta))
                        throw new Exception("Nenhuma conexao livre no pool!");
                }
                _reservados++;
                host = _host;
                port = _port;
                ticket = _ticket;
                clientIP = _clientIP;
            }

            CustomSocket novo = null;
            try
            {
                novo = new CustomSocket(host, port, ticket, clientIP);
            }
            finally
            {
                lock (_trava)
                {
                    _reservados--;
                    if (novo != null) _abertos.Add(novo);
                    Monitor.PulseAll(_trava);
                }
            }
            return novo;
        }

        /// <summary>
        /// Devolve o socket ao pool; um socket de um pool ja fechado e fechado aqui.
        /// </summary>
        public static void PutSocket(CustomSocket socket)
        {
            lock (_trava)
            {
                socket.TimeLastAccess = DateTime.Now;
                if (_abertos.Contains(socket))
                {
                    _livres.Add(socket);
                    Monitor.PulseAll(_trava);
                }
                else
                {
                    socket.Client.Close();
                }
            }
        }

        /// <summary>
        /// Fecha todos os sockets e esquece as configuracoes.
        /// </summary>
        public static void Close()
        {
            lock (_trava)
            {
                foreach (CustomSocket s in _abertos) s.Client.Close();
                _abertos.Clear();
                _livres.Clear();
                _host = null;
                Monitor.PulseAll(_trava);
            }
        }
    }
}
