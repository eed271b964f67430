using System;
using System.Linq;
using System.Text;

using System.Net;
using System.Net.Sockets;

using System.Threading;
using System.Text.RegularExpressions;
using System.Globalization;
using System.ComponentModel;

using CustomLibraries.Threading;
using System.Data;
using System.Configuration;

namespace CGeocoderBLL
{
    public class CGeocoderBLL
    {
        /// <summary>
        /// The command names sent to the server are written as literal strings in each method. This
        /// enum only picks how SendCmdNew reads the reply, framed or single read.
        /// </summary>
        public enum ComandosGeocoder
        {
            INVALIDO = 0,
            QUIT,
            VERSAO,
            STATUS,
            GEOCODE,
            REVGEOCODE,
            REVGEOCODEDIST,
            GEOCODEXY,
            REVGEOCODEXY,
            GEOCODEKM,
            REVGEOCODEKM,
            TICKET,
            REGISTRY,
            MATCHGEOCODE,
            MATCHGEOCODEGEN,
            MATCHGEOCODEKM,
            NMATCHGEOCODE,
            NMATCHGEOCODEKM,
            NMATCHCITY,
            CEPGEOCODE,//Busca o endereco pelo CEP
            XCERCA1,
            BUSCAENDERECO//Busca tudo por endereco
        }


        /// <summary>
        /// This is the wait in milliseconds passed to ConnectionPoolTCP.GetSocket when borrowing a
        /// pooled socket.
        /// </summary>
        private const int TIMEOUT_SOCKET = 1000;
        public const string strIP = "203.0.113.10";
        public const int intPort = 50001;
        /// <summary>
        /// This is the size of the receive buffer. Each Receive call returns at most this many
        /// bytes.
        /// </summary>
        public const int inResponseLength = 1024;
        protected string _strIP;
        protected int _intPort;
        protected string _ticket;
        protected string _clientIP = null;
        /// <summary>
        /// Numbers are formatted with en-US invariants so that decimals always use '.' regardless
        /// of the machine culture. For example, -46.5 is sent as "-46.5" and not "-46,5".
        /// </summary>
        public static NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;

        int numConexoes = 1;

        public CGeocoderBLL()
        {
        }

        private class InvalidParameterException : Exception
        {
            public InvalidParameterException(string strMensagem)
                : base(strMensagem)
            {
            }

        }

        /// <summary>
        /// This is the DoWork handler for GeoCodeNew_Async. e.Argument must be a Double[] of {x,
        /// y}. Whatever it returns, or throws, reaches the RunWorkerCompleted handler through
        /// e.Result or e.Error.
        /// </summary>
        public void executa_RevGeocoder(object sender, DoWorkEventArgs e)
        {
            Double[] param = (Double[])e.Argument;
            try
            {
                e.Result = this.GeoCodeNew(param[0], param[1], false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This starts a new BackgroundWorker per call. The target handler gets the reply string in
        /// e.Result, or the exception in e.Error.
        /// </summary>
        public void GeoCodeNew_Async(Double x, Double y, RunWorkerCompletedEventHandler target)
        {
            Double[] param = { x, y };

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(executa_RevGeocoder);
            worker.RunWorkerCompleted += target;
            worker.RunWorkerAsync(param);
        }

        public void executa_RevGeocoderXY(object sender, DoWorkEventArgs e)
        {
            object[] param = (object[])e.Argument;
            try
            {
                e.Result = this.RevGeocodeXY(((Double)param[0]).ToString(nfi), ((Double)param[1]).ToString(nfi), (int)param[2], false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void executa_RevGeocoderKM(object sender, DoWorkEventArgs e)
        {
            object[] param = (object[])e.Argument;
            try
            {
                e.Result = this.GeoCodeKM((Double)param[0], (Double)param[1], false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Arguments are packed as object[] {x, y, dist}. The handler unboxes x and y as Double, so
        /// they must stay doubles.
        /// </summary>
        public void RevGeocodeXY_Async(Double x, Double y, int dist, RunWorkerCompletedEventHandler target)
        {
            object[] param = { x, y, dist };

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(executa_RevGeocoderXY);
            worker.RunWorkerCompleted += target;
            worker.RunWorkerAsync(param);
        }

        public void RevGeocodeKM_Async(Double x, Double y, RunWorkerCompletedEventHandler target)
        {
            object[] param = { x, y };
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(executa_RevGeocoderKM);
            worker.RunWorkerCompleted += target;
            worker.RunWorkerAsync(param);
        }

        /// <summary>
        /// This opens a fresh socket, not through the IP/Porta properties or the pool, to the host
        /// program's appSettings strIpServidor/strPortaServidor when present, else to the
        /// strIP/intPort constants. It reads, 1024 bytes at most at a time, until the reply ends
        /// with a line feed or the server closes.
        /// </summary>
        string SendCmd(string cmd)
        {
            string str;
            Socket sClient = null;
            try
            {
                sClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream
                  , ProtocolType.Tcp);
                sClient.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, 1);

                string porta = ConfigurationManager.AppSettings["strPortaServidor"];
                IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings["strIpServidor"] ?? strIP), porta != null ? int.Parse(porta) : intPort);

                sClient.Connect(remoteEP);
                sClient.Send(Encoding.GetEncoding("windows-1252").GetBytes(cmd));
                byte[] receiveData = new byte[inResponseLength];
                str = null;
                int nb;
                do
                {
                    nb = sClient.Receive(receiveData, inResponseLength, SocketFlags.None);
                    str += bytesToString(receiveData, 0, nb);
                }
                while (nb > 0 && !str.EndsWith("\n"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sClient != null) sClient.Close();
            }
            return str;
        }

        /// <summary>
        /// ValidaParametros checks each argument against rules by type: null and empty strings are
        /// rejected; Int32, Int64 and Double reject MinValue and negatives; UInt64 rejects 0. Types
        /// that aren't listed pass unchecked.
        /// </summary>
        private static void ValidaParametros(params object[] parametros)
        {
            try
            {
                for (int cont = 0; cont <= parametros.Length - 1; cont++)
                {
                    //Verifica se o parametro é null
                    if (parametros[cont] == null)
                        throw new InvalidParameterException("Parâmetro foi passado como nulo!");
                    // The match is on the short type name, so nullable or boxed values are matched
                    // by their underlying runtime type, for example Int32.
                    switch (parametros[cont].GetType().Name)
                    {
                        case "String":
                            if ((string)parametros[cont] == string.Empty)
                                throw new InvalidParameterException("Parâmetro foi passado como nulo!");
                            break;
                        //Caso seja numerico verifica se nao eh negativo e nao eh o minimo do sistema
                        case "Int32":
                            if ((int)parametros[cont] == int.MinValue)
                                throw new InvalidParameterException("Parâmetro numérico não informado");
                            else
                                if ((int)parametros[cont] < 0)
                                    throw new InvalidParameterException("Parâmetro numérico não pode ser negativo");
                            break;
                        case "Int64":
                            if ((long)parametros[cont] == long.MinValue)
                                throw new InvalidParameterException("Parâmetro numérico não informado");
                            else
                                if ((long)parametros[cont] < 0)
                                    throw new InvalidParameterException("Parâmetro numérico não pode ser negativo");
                            break;
                        case "UInt64":
                            // For UInt64, zero is the "not informed" marker. The negative branch
                            // below it can never be taken for an unsigned value.
                            if ((ulong)parametros[cont] == 0)
                                throw new InvalidParameterException("Parâmetro numérico não informado");
                            else
                                if ((ulong)parametros[cont] < 0)
                                    throw new InvalidParameterException("Parâmetro numérico não pode ser negativo");
                            break;
                        case "Double":
                            // Double rejects any negative coordinate as well, so values west of or
                            // south of zero would fail if this were applied to longitude or
                            // latitude.
                            if ((double)parametros[cont] == double.MinValue)
                                throw new InvalidParameterException("Parâmetro numérico não informado");
                            else
                                if ((double)parametros[cont] < 0)
                                    throw new InvalidParameterException("Parâmetro numérico não pode ser negativo");
                            break;
                    }

                }
            }
            catch (InvalidParameterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        #region Propriedades
        public string IP
        {
            get { return _strIP; }
            set { _strIP = value; }
        }

        public int Porta
        {
            get { return _intPort; }
            set { _intPort = value; }
        }

        /// <summary>
        /// Ticket com 36 caracteres
        /// </summary>
        public string Ticket
        {
            get
            {
                return _ticket;
            }
            set
            {
                _ticket = value;
            }
        }

        public string ClientIP
        {
            get
            {
                return _clientIP;
            }
            set
            {
                _clientIP = value;
            }
        }

        /// <summary>
        /// Cria o pool de conexoes
        /// </summary>
        /// <param name="_numConexoes">Numero de conexões à serem criadas.</param>
        public void Conectar(int _numConexoes = 1)
        {
            // numConexoes is stored before the pool starts, so Autentica later reuses this count
            // even if Conectar failed.
            numConexoes = _numConexoes;

            //Fecha o pool de sockets caso tenha algo aberto
            try
            {
                ConnectionPoolTCP.Close();
                //Cria e inicializa o poo com as configurações que setadas na propriedade
                ConnectionPoolTCP.InitializeConnectionPool(_strIP, _intPort, _ticket, 1, numConexoes, _clientIP);
            }
            catch (Exception e)
            {
                _ticket = null;
                _clientIP = null;
                throw e;
            }
        }

        /// <summary>
        /// Fecha o pool de conexões e limpa o ticket
        /// </summary>
        public void Desconectar()
        {
            ConnectionPoolTCP.Close();
            _ticket = null;
            _clientIP = null;
        }

        /// <summary>
        /// Executa o revgeocode
        /// </summary>
        /// <param name="x">Coordenadas X - LON</param>
        /// <param name="y">Coordenadas Y - LAT</param>
        /// <param name="latim">Utiliza Coordenadas Latin/Merc - opcional</param>
        /// <returns>DTO do retorno da Geobase</returns>
        public string GeoCodeNew(Double x, Double y, Boolean latim = false)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODE ");
                sbCmd.Append(x.ToString(nfi));
                sbCmd.Append(" ");
                sbCmd.Append(y.ToString(nfi));
                if (latim)
                    sbCmd.Append(" TRUE");
                sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODE, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o revgeocodeXY
        /// </summary>
        /// <param name="x">Coordenadas X - LON</param>
        /// <param name="y">Coordenadas Y - LAT</param>
        /// <param name="latim">Utiliza Coordenadas Latim/Merc - opcional</param>
        /// <returns>DTO do retorno da Geobase</returns>
        public string RevGeocodeXY(Double x, Double y, Boolean latim = false)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODEXY ");
                sbCmd.Append(x.ToString(nfi));
                sbCmd.Append(" ");
                sbCmd.Append(y.ToString(nfi));
                if (latim)
                    sbCmd.Append(" TRUE");
                sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODEXY, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o revgeocodeXY
        /// </summary>
        /// <param name="x">Coordenadas X - LON</param>
        /// <param name="y">Coordenadas Y - LAT</param>
        /// <param name="dist">Distância máxima de busca</param>
        /// <param name="latim">Utiliza Coordenadas Latim/Merc - opcional</param>
        /// <returns>DTO do retorno da Geobase</returns>
        public string RevGeocodeXY(String x, String y, int dist, Boolean latim = false)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODEXY ");
                // The string overloads send x and y exactly as given, with no number formatting,
                // so the caller must already use '.' decimals.
                sbCmd.Append(x);
                sbCmd.Append(" ");
                sbCmd.Append(y);
                if (latim)
                    sbCmd.Append(" TRUE");
                // A zero distance is still sent explicitly as " 0". The distance token always
                // comes after the optional " TRUE" flag.
                if (dist == 0)
                {
                    sbCmd.Append(" 0");
                    sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODEXY, sbCmd);
                }
                else
                {
                    sbCmd.Append(" ").Append(dist);
                    sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODEXY, sbCmd);
                }
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o revgeocodekm
        /// </summary>
        /// <param name="x">Coordenadas X - LON</param>
        /// <param name="y">Coordenadas Y - LAT</param>
        /// <param name="latim">Utiliza Coordenadas Latim/Merc - opcional</param>
        /// <returns>DTO do retorno da Geobase</returns>
        public string GeoCodeKM(Double x, Double y, Boolean latim = false)
        {

            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODEKM ");
                sbCmd.Append(x.ToString(nfi));
                sbCmd.Append(" ");
                sbCmd.Append(y.ToString(nfi));
                if (latim)
                    sbCmd.Append(" TRUE");
                sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODEKM, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o revgeocoddist
        /// </summary>
        /// <param name="x">Coordenadas X - LON</param>
        /// <param name="y">Coordenadas Y - LAT</param>
        /// <param name="dist">Distancia entre o ponto x,y</param>
        /// <param name="latim">Utiliza Coordenadas Latim/Merc - opcional</param>
        /// <returns>DTO do retorno da Geobase</returns>
        public string GeoCodeNewDist(Double x, Double y, Double dist, Boolean latim = false)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODEDIST ");
                sbCmd.Append(x.ToString(nfi));
                sbCmd.Append(" ");
                sbCmd.Append(y.ToString(nfi));
                sbCmd.Append(" ");
                // The field order is fixed: x, y, dist, then the optional TRUE. For example,
                // "REVGEOCODEDIST -46.6 -23.5 0.5 TRUE".
                sbCmd.Append(dist.ToString(nfi));
                if (latim)
                    sbCmd.Append(" TRUE");
                sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODEDIST, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o matchgeocode
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string MatchGeocode(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("MATCHGEOCODE ");
                // param is appended unchanged after one space, so its internal layout and
                // delimiters must already match what the server expects for this command.
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.MATCHGEOCODE, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o matchgeocode KM (Distância em Km ao segmento mais proximo)        
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string MatchGeocodeKM(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("MATCHGEOCODEKM ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.MATCHGEOCODEKM, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o matchgeocode Generalizado
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string MatchGeocodeGen(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("MATCHGEOCODEGEN ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.MATCHGEOCODEGEN, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o NMATCHGEOCODE
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string NMatchGeocode(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("NMATCHGEOCODE ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.NMATCHGEOCODE, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o nmatchgeocodekm
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string NMatchGeocodeKM(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("NMATCHGEOCODEKM ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.NMATCHGEOCODEKM, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o BUSCAENDERECO 
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string BuscaEndereco(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("BUSCAENDERECO ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.BUSCAENDERECO, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o CEPGEOCODE 
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string CepGeocode(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("CEPGEOCODE ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.CEPGEOCODE, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Executa o NMATCHCITY (Match apenas nas cidades)
        /// </summary>
        /// <param name="param">Parametros do comando</param>
        /// <returns>Linhas serão apresentadas no formato com espaço como delimitador</returns>
        public string NMatchCity(String param)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("NMATCHCITY ");
                sbCmd.Append(param);
                sbRetorno = SendCmdNew(ComandosGeocoder.NMATCHCITY, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        public string GeoCodeNew(String x, String y, Boolean latim = false)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                sbCmd.Append("REVGEOCODE ");
                sbCmd.Append(x);
                sbCmd.Append(" ");
                sbCmd.Append(y);
                if (latim)
                    sbCmd.Append(" TRUE");
                sbRetorno = SendCmdNew(ComandosGeocoder.REVGEOCODE, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        public string Xcera1New(String poligono, String raio, String pontos)
        {
            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbRetorno;
            try
            {
                // This builds "XCERCA1 POLIGONO:<poligono> [RAIO:<raio> ]<pontos>", with the
                // pontos text appended as given.
                sbCmd.Append("XCERCA1 POLIGONO:");
                sbCmd.Append(poligono);
                sbCmd.Append(" ");
                // raio must not be null, because Trim is called on it. A blank or whitespace-only
                // raio leaves out the RAIO: token entirely.
                if (raio.Trim().Length > 0)
                {
                    sbCmd.Append("RAIO:");
                    sbCmd.Append(raio);
                    sbCmd.Append(" ");
                }
                sbCmd.Append(pontos);
                sbRetorno = SendCmdNew(ComandosGeocoder.XCERCA1, sbCmd);
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return sbRetorno.ToString();
        }

        /// <summary>
        /// Autentica closes the pool and keeps the new ticket and client IP even when the restart
        /// fails. Failure is reported as the exception message instead of a throw; success returns
        /// "OK\r\n".
        /// </summary>
        public string Autentica(string ticket, string clientIP = null)
        {
            ConnectionPoolTCP.Close();

            this._ticket = ticket;
            this._clientIP = clientIP;

            try
            {
                //Cria e inicializa o poo com as configurações que setadas na propriedade
                ConnectionPoolTCP.InitializeConnectionPool(_strIP, _intPort, _ticket, 1, numConexoes, clientIP);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return "OK\r\n";
        }

        /// <summary>
        /// Metodo para enviar comando para o socket
        /// </summary>
        /// <param name="tTCmd">Comando que ira ser executado</param>
        /// <param name="sbCmd">Comando com os parametros para ser executado</param>
        /// <returns>Retorna a resposta recebida do servidor</returns>
        public StringBuilder SendCmdNew(ComandosGeocoder tTCmd, StringBuilder sbCmd)
        {
            StringBuilder sbRspnse = new StringBuilder();
            // Each call borrows one socket from the pool and must hand it back through PutSocket
            // exactly once on every exit path: the early returns and the catch call PutSocket
            // before leaving, and the timeout throws into the catch. A new exit that skips it keeps
            // the socket checked out of the pool; one that calls it twice lets two callers share it.
            CustomSocket socket = null;
            int recCnt = 0; // guarda quantos caracteres foram retornados na chamada socket.Receive.
            int totalSize = 0; // guarda o tamanho total do buffer que esta chegando.
                               //1000 * 5 = 5 segundos de timeout na recepcao
            int timeOutReceive = 1000 * 5;


            byte[] receiveData;
            receiveData = new byte[inResponseLength];
            //Recupera o socket do pool
            socket = ConnectionPoolTCP.GetSocket(TIMEOUT_SOCKET);
            try
            {
                //Envia o comando com os parametros ao socket
                socket.Client.Send(Encoding.GetEncoding("windows-1252").GetBytes(sbCmd.ToString()));
                //Verifica qual foi o comando que foi enviado ao socket
                switch (tTCmd)
                {
                    case ComandosGeocoder.NMATCHGEOCODE:
                    case ComandosGeocoder.NMATCHGEOCODEKM:
                    case ComandosGeocoder.CEPGEOCODE:
                    case ComandosGeocoder.XCERCA1:
                    case ComandosGeocoder.NMATCHCITY:
                    // These commands reply with a length-prefixed frame. The first 6 bytes are
                    // decimal text giving the size, and the reply data follows them.
                    case ComandosGeocoder.BUSCAENDERECO:

                        //Recupera o tamanho total do buffer que esta sendo enviado e recupera os valores na array
                        recCnt = socket.Client.Receive(receiveData, inResponseLength, SocketFlags.None);
                        // The six size digits may take more than one read; only a server that closes
                        // first leaves fewer of them.
                        int lidos = recCnt;
                        while (lidos > 0 && recCnt < 6)
                        {
                            lidos = socket.Client.Receive(receiveData, recCnt, inResponseLength - recCnt, SocketFlags.None);
                            recCnt += lidos;
                        }
                        //Caso tenha retornado menos do que 6 caracteres
                        if (recCnt < 6)
                        {
                            ConnectionPoolTCP.PutSocket(socket);
                            return sbRspnse;
                        }
                        //Recupera os 6 primeiros caracteres que contem qual o tamanho do buffer enviado
                        string tSize = bytesToString(receiveData, 0, 6);
                        int tamanhoRespBuffer;
                        //Tenta converter para numero inteiro para verificar se ele contem o tamanho do buffer
                        try
                        {
                            tamanhoRespBuffer = Convert.ToInt32(tSize);
                        }
                        //Caso nao de certo eh pq o buffer atual nao contem mais que 6 caracteres ou enviou somente os 6 caracter com o tamanho do mesmo
                        catch (Exception)
                        {
                            sbRspnse.Append(bytesToString(receiveData, 0, recCnt));
                            ConnectionPoolTCP.PutSocket(socket);
                            return sbRspnse;
                        }
                        //Recupera os dados referente ao pacote atual
                        sbRspnse.Append(bytesToString(receiveData, 6, recCnt - 6));
                        //Caso o tamanho enviado seja menor que o tamanho que realmente foi gravado no socket 
                        if (tamanhoRespBuffer <= recCnt)
                        {
                            ConnectionPoolTCP.PutSocket(socket);
                            return sbRspnse;
                        }
                        //Adiciona a quantidade recebida ao total
                        totalSize += recCnt;
                        //Caso eh verifica se o total enviado no pacote eh maior que o que foi realmente enviado no pacote
                        do
                        {
                            //Recupera mais dados no pacote
                            recCnt = socket.Client.Receive(receiveData, inResponseLength, SocketFlags.None);
                            sbRspnse.Append(bytesToString(receiveData, 0, recCnt));
                            //Adiciona a quantidade recebida ao total
                            totalSize += recCnt;
                            // timeOutReceive counts loop passes, not milliseconds. It starts at
                            // 5000, so at most 5000 extra reads are made. The 1 ms sleep is added
                            // to each pass only while data is still short.
                            timeOutReceive--;
                            if (timeOutReceive <= 0)
                            {
                                throw new Exception("Timeout de recepcao!!!");
                            }
                            //Caso o total seja menor que o tamanho esperado fica em sleep 1 milisegundo para aguardar o restante do pacote.
                            if (totalSize < tamanhoRespBuffer)
                                Thread.Sleep(1);
                        }
                        while (totalSize < tamanhoRespBuffer);
                        break;
                    //Caso seja qualquer outro comando recupera os valores e coloca no retorno
                    default:
                        // Other commands reply with one line, read inResponseLength (1024) bytes at
                        // most at a time until it ends with a line feed or the server closes.
                        // REGISTRY answers just "OK", with no line end, in one read.
                        do
                        {
                            recCnt = socket.Client.Receive(receiveData, inResponseLength, SocketFlags.None);
                            sbRspnse.Append(bytesToString(receiveData, 0, recCnt));
                        }
                        while (recCnt > 0 && tTCmd != ComandosGeocoder.REGISTRY && !sbRspnse.ToString().EndsWith("\n"));
                        break;
                }
            }
            catch (Exception exp)
            {
                ConnectionPoolTCP.PutSocket(socket);
                // The original exception is rewrapped with only its message kept, so callers lose
                // its type and stack trace. InvalidParameterException catches in callers never see
                // it from here.
                throw new Exception(exp.Message);
            }
            //Coloca o socket de volta no pool
            ConnectionPoolTCP.PutSocket(socket);
            return sbRspnse;
        }

        /// <summary>
        /// Metodo para converter bytes em string
        /// </summary>
        /// <param name="recBytes">byte[] com os parametros que desejam som convertidos</param>
        /// <param name="start">Posicao inicial onde desejasse inicar a conversao</param>
        /// <param name="count">Quantidade de bytes a converter</param>
        /// <returns>Retorna uma string</returns>
        private string bytesToString(byte[] recBytes, int start, int count)
        {
            string recString;

            // The bytes are first decoded as UTF-7, then re-encoded and converted to windows-1252.
            // The result therefore depends on how UTF-7 decodes the server bytes, not on a direct
            // windows-1252 decode.
            Encoding enc1252 = Encoding.GetEncoding("windows-1252");
            Encoding encUtf7 = Encoding.GetEncoding("utf-7");
            recString = encUtf7.GetString(recBytes, start, count);
            byte[] recByte = System.Text.Encoding.Convert(encUtf7, enc1252, encUtf7.GetBytes(recString));
            recString = enc1252.GetString(recByte);
            return recString;
        }

        /// <summary>
        /// This reads a 4-byte prefix into datasize but never uses it. It then always reads exactly
        /// 4 more bytes, or fewer if the connection closes first.
        /// </summary>
        private static byte[] ReceiveVarData(Socket s)
        {
            int total = 0;
            int recv;
            byte[] datasize = new byte[4];

            recv = s.Receive(datasize, 0, 4, SocketFlags.None);

            int size = 4;
            int dataleft = size;
            byte[] data = new byte[size];

            while (total < size)
            {
                recv = s.Receive(data, total, dataleft, SocketFlags.None);
                if (recv == 0)
                {
                    break;
                }
                total += recv;
                dataleft -= recv;
            }

            return data;
        }

        /// <summary>
        /// GeoCode goes through SendCmd on a fresh socket to the appSettings address (else the
        /// fixed one), not through the authenticated pool that the other commands use.
        /// </summary>
        public string GeoCode(String x, String y, Boolean latim = false)
        {
            string resp = null;
            try
            {
                if (!latim)
                {
                    resp = SendCmd("REVGEOCODE " + x + " " + y);
                }
                else
                {

                    resp = SendCmd("REVGEOCODE " + x + " " + y + " TRUE");
                }
            }
            catch (InvalidParameterException exp)
            {
                throw exp;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return resp;
        }
        #endregion
    }
}
