/*
 * Checks the rules the geocoder client relies on: ticket authentication, the shared TCP connection
 * pool, frames and replies that span several receives, and reading the server address from the
 * application configuration. The tests use the shared test geocoder on Geocoder.Porta, a
 * ServidorGeocoder started without a ticket, or a one-connection socket server built here that
 * sends scripted pieces with pauses between them. Clients connect with Conectar(1), and the pool
 * tests show that a single GetSocket then leaves no free connection. This lets a test exhaust the
 * pool on purpose and return the socket with PutSocket.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CustomLibraries.Threading;
using GeocoderServer;
using Xunit;

namespace GeocoderWinTester.Tests
{
    /// <summary>As regras em que os trabalhos se apoiam: autenticacao, pool, quadros e SendCmd.</summary>
    public class RegrasTests
    {
        const string Exemplo100 = Geocoder.Exemplo100;

        /// <summary>
        /// Builds a loopback client with the test ticket and connects with argument 1; after this
        /// the pool tests find only one socket available.
        /// </summary>
        static CGeocoderBLL.CGeocoderBLL Conectado(int porta)
        {
            CGeocoderBLL.CGeocoderBLL geo = new CGeocoderBLL.CGeocoderBLL { IP = "127.0.0.1", Porta = porta, Ticket = Geocoder.Ticket };
            geo.Conectar(1);
            return geo;
        }

        static int PortaFechada()
        {
            // Binding to port 0 lets the system choose a free port; stopping the listener at once
            // leaves a port with nothing listening, which makes Conectar fail.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        /// <summary>
        /// The two pieces join into one reply line with its CRLF, cut inside the text, so the
        /// client must combine two receives to read it.
        /// </summary>
        static readonly string[] Exemplo100EmDoisPedacos = { "Rua Exemplo;1", "00;Centro;São Paulo;SP;01234000\r\n" };

        /// <summary>
        /// Um geocoder de uma conexao que aceita o ticket, em dois envios, e responde a cada comando com os pedacos,
        /// um envio cada; com fecha, depois deles nao envia mais nada.
        /// </summary>
        static int ServidorEmPedacos(bool fecha, params string[] pedacos)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            new Thread(() =>
            {
                using (Socket s = l.AcceptSocket())
                {
                    byte[] buf = new byte[1024];
                    int n;
                    // Each receive is treated as one command: one starting with TICKET gets OK and
                    // CRLF as two separate sends, and any other gets the scripted pieces.
                    while ((n = s.Receive(buf)) > 0)
                    {
                        bool ticket = Encoding.ASCII.GetString(buf, 0, n).StartsWith("TICKET ");
                        foreach (string pedaco in ticket ? new[] { "OK", "\r\n" } : pedacos)
                        {
                            s.Send(Encoding.GetEncoding(1252).GetBytes(pedaco));
                            // The 100 ms pause makes it likely that each piece reaches the client
                            // in its own receive, which the split-reading tests depend on.
                            Thread.Sleep(100);
                        }
                        // With fecha, the send side is shut down after the first non-ticket reply,
                        // so no further bytes reach the client.
                        if (fecha && !ticket) s.Shutdown(SocketShutdown.Send);
                    }
                }
                l.Stop();
            }) { IsBackground = true }.Start();
            // The port is read while the listener is still open, so the caller can connect at
            // once; the listener stops only after its one connection ends.
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        [Theory]
        [InlineData(true, "Autenticacao Invalida!")]
        [InlineData(false, "Nao foi possivel conectar: 127.0.0.1")]
        public void Conectar_TicketRecusadoOuSemServidor_MostraAMensagemDoSocket(bool servidor, string mensagem)
        {
            using (Janela j = new Janela(conecta: false))
            {
                // true keeps the test server but sends a wrong ticket; false points the port at
                // one with no listener.
                if (servidor)
                    j.C<TextBox>("txtTicket").Text = "ERRADO";
                else
                    j.C<NumericUpDown>("nupPorta").Value = PortaFechada();
                j.Clica("cmdConectar");
                Assert.Equal(new[] { mensagem }, j.Mensagens);
                Assert.True(j.C<Button>("cmdConectar").Enabled);
                // After a failed connect the Ticket stays null and the connect button stays
                // enabled for another try.
                Assert.Null(j.Form.ObjGeocode.Ticket);
            }
        }

        [Fact]
        public void Autenticar_TicketRecusado_DevolveOErroSemLancar()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtTicket").Text = "ERRADO";
                j.Clica("btautent");
                Assert.Equal(new[] { "Autenticacao Invalida!" }, j.Mensagens);
            }
        }

        [Fact]
        public void TicketBillingOff_EAceito()
        {
            // A server built with a null ticket still accepts the client's ticket during the
            // handshake; the value Iniciar returns is used as its port.
            ServidorGeocoder semTicket = new ServidorGeocoder(null);
            CGeocoderBLL.CGeocoderBLL geo = Conectado(semTicket.Iniciar(0));
            Assert.Equal(Exemplo100 + "\r\n", geo.GeoCodeNew(-46.71, -23.55));
            geo.Desconectar();
            semTicket.Parar();
        }

        [Fact]
        public void QuadroMaiorQueUmaLeitura_ELidoInteiro()
        {
            CGeocoderBLL.CGeocoderBLL geo = Conectado(Geocoder.Porta);
            // 80 points: 79 copies of -46.71,-23.55, inside the square between -46.72..-46.70 and
            // -23.56..-23.54, plus -46.60,-23.50, outside it. The reply is 79 × 22 + 20 = 1758
            // characters, larger than one read.
            string pontos = string.Join(" ", Enumerable.Repeat("-46.71,-23.55", 79)) + " -46.60,-23.50";
            string resposta = geo.Xcera1New("-46.72,-23.56;-46.70,-23.56;-46.70,-23.54;-46.72,-23.54", "", pontos);
            Assert.Equal(string.Concat(Enumerable.Repeat("-46.71,-23.55 DENTRO\r\n", 79)) + "-46.60,-23.50 FORA\r\n", resposta);
            geo.Desconectar();
        }

        [Fact]
        public void QuadroIncompleto_LancaTimeoutEDevolveOSocketUmaSoVez()
        {
            // The server sends one piece and then stops sending, so the client never gets a
            // complete frame and runs into its receive timeout.
            CGeocoderBLL.CGeocoderBLL geo = Conectado(ServidorEmPedacos(true, "000100-46.71,-23.55 DENTRO\r\n"));
            Exception ex = Assert.Throws<Exception>(() => geo.Xcera1New("-46.72,-23.56;-46.70,-23.56;-46.70,-23.54", "", "-46.71,-23.55"));
            Assert.Equal("Timeout de recepcao!!!", ex.Message);
            // Only one socket can be taken after the timeout, and a second request fails; this
            // shows the failed call returned its socket to the pool exactly once.
            CustomSocket emUso = ConnectionPoolTCP.GetSocket(1000);
            Assert.Equal("Nenhuma conexao livre no pool!", Assert.Throws<Exception>(() => ConnectionPoolTCP.GetSocket(100)).Message);
            // The borrowed socket is put back before disconnecting.
            ConnectionPoolTCP.PutSocket(emUso);
            geo.Desconectar();
        }

        [Fact]
        public void RespostaDeLinhaEmDoisPedacos_ELidaInteira()
        {
            CGeocoderBLL.CGeocoderBLL geo = Conectado(ServidorEmPedacos(false, Exemplo100EmDoisPedacos));
            Assert.Equal(Exemplo100 + "\r\n", geo.GeoCodeNew(-46.71, -23.55));
            // A second call on the same connection checks that nothing from the split first reply
            // is left over to spoil the next one.
            Assert.Equal(Exemplo100 + "\r\n", geo.GeoCodeNew(-46.71, -23.55));
            geo.Desconectar();
        }

        [Fact]
        public void PoolEsgotado_LancaAposAEspera_EVoltaComPutSocket()
        {
            CGeocoderBLL.CGeocoderBLL geo = Conectado(Geocoder.Porta);
            // Holding the only pooled socket makes the next request wait for it.
            CustomSocket emUso = ConnectionPoolTCP.GetSocket(1000);
            DateTime inicio = DateTime.Now;
            Exception ex = Assert.Throws<Exception>(() => geo.GeoCodeNew(-46.71, -23.55));
            Assert.Equal("Nenhuma conexao livre no pool!", ex.Message);
            // GeoCodeNew waited at least 900 ms for a free socket before throwing.
            Assert.True(DateTime.Now - inicio >= TimeSpan.FromMilliseconds(900));
            ConnectionPoolTCP.PutSocket(emUso);
            // Once the socket is returned, the string overload succeeds, so the pool has
            // recovered.
            Assert.Equal(Exemplo100 + "\r\n", geo.GeoCodeNew("-46.71", "-23.55"));
            geo.Desconectar();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void GeoCode_UsaOEnderecoDoAppSettings(bool emPedacos)
        {
            // Um dominio com o App.config do programa apontado para a porta do geocoder de teste, ou de um que responde
            // em dois pedacos.
            int porta = emPedacos ? ServidorEmPedacos(false, Exemplo100EmDoisPedacos) : Geocoder.Porta;
            string config = Path.GetTempFileName();
            // Only the quoted value 50001 in the program's own config is replaced, so every other
            // setting stays as shipped.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("\"50001\"", "\"" + porta + "\""));
            // A separate AppDomain is used because it reads its own configuration file; the same
            // base directory lets it load the same assemblies.
            AppDomain dominio = AppDomain.CreateDomain("GeoCode", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // ChamaGeoCode runs inside the new domain and passes its reply back through SetData,
            // which is read here with GetData.
            dominio.DoCallBack(ChamaGeoCode);
            Assert.Equal(Exemplo100 + "\r\n", dominio.GetData("resposta"));
            // The domain is unloaded before the temporary config it uses is deleted.
            AppDomain.Unload(dominio);
            File.Delete(config);
        }

        static void ChamaGeoCode()
        {
            // The parameterless constructor is used, so GeoCode must find its address in the
            // appSettings of the new domain and not in properties set here.
            AppDomain.CurrentDomain.SetData("resposta", new CGeocoderBLL.CGeocoderBLL().GeoCode("-46.71", "-23.55"));
        }
    }
}
