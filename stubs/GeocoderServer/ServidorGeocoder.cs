// STAND-IN: this is not the real geocoder server, which cannot be had here. It is a small TCP
// server on 127.0.0.1 that speaks the line protocol CGeocoderBLL talks, and computes its answers
// from a handful of street segments held below. Start: GeocoderServer.exe [porta] [ticket]
// (default port 50001; with no ticket, TICKET answers TICKET BILLING IS OFF).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace GeocoderServer
{
    public class ServidorGeocoder
    {
        class Segmento
        {
            public string Rua, Bairro, Cidade, Uf, Cep;
            public int NroIni, NroFim;
            public double X1, Y1, X2, Y2;
        }

        static Segmento S(string rua, string bairro, string cidade, string uf, string cep, int ini, int fim, double x1, double y1, double x2, double y2)
        {
            return new Segmento { Rua = rua, Bairro = bairro, Cidade = cidade, Uf = uf, Cep = cep, NroIni = ini, NroFim = fim, X1 = x1, Y1 = y1, X2 = x2, Y2 = y2 };
        }

        static readonly Segmento[] Base =
        {
            S("Rua Exemplo", "Centro", "São Paulo", "SP", "01234000", 1, 199, -46.712, -23.55, -46.708, -23.55),
            S("Rua Exemplo", "Centro", "São Paulo", "SP", "01234000", 201, 399, -46.708, -23.55, -46.704, -23.55),
            S("Rua das Flores", "Pinheiros", "São Paulo", "SP", "05422000", 1, 299, -46.70, -23.556, -46.70, -23.562),
            S("Avenida Paulista", "Bela Vista", "São Paulo", "SP", "01310100", 1, 999, -46.658, -23.564, -46.648, -23.557),
            S("Rua Exemplo", "Centro", "São Bernardo do Campo", "SP", "09710000", 1, 499, -46.565, -23.694, -46.560, -23.690),
            S("Rua XV de Novembro", "Centro", "Curitiba", "PR", "80020310", 1, 999, -49.271, -25.429, -49.265, -25.430),
        };

        const double MetrosPorGrau = Math.PI / 180 * 6371000;
        const double RaioMercator = 6378137;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly Encoding Enc = Encoding.GetEncoding(1252);

        readonly string ticket;
        TcpListener listener;
        /// <summary>Quantos comandos ja foram respondidos.</summary>
        public int Respondidos;

        public ServidorGeocoder(string ticket)
        {
            this.ticket = ticket;
        }

        public static void Main(string[] args)
        {
            ServidorGeocoder servidor = new ServidorGeocoder(args.Length > 1 ? args[1] : null);
            int porta = servidor.Iniciar(args.Length > 0 ? int.Parse(args[0]) : 50001);
            Console.WriteLine("Geocoder (stand-in) em 127.0.0.1:" + porta);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Escuta em 127.0.0.1; porta 0 escolhe uma livre. Devolve a porta.</summary>
        public int Iniciar(int porta)
        {
            listener = new TcpListener(IPAddress.Loopback, porta);
            listener.Start();
            new Thread(Aceita) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Parar()
        {
            listener.Stop();
        }

        void Aceita()
        {
            try
            {
                while (true)
                {
                    Socket cliente = listener.AcceptSocket();
                    new Thread(() => Atende(cliente)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Atende(Socket cliente)
        {
            byte[] buf = new byte[65536];
            try
            {
                int n;
                while ((n = cliente.Receive(buf)) > 0)
                {
                    cliente.Send(Enc.GetBytes(Responde(Enc.GetString(buf, 0, n).Trim())));
                    Interlocked.Increment(ref Respondidos);
                }
            }
            catch (SocketException) { }
            finally { cliente.Close(); }
        }

        /// <summary>Uma resposta por comando: uma linha, ou um quadro com o tamanho nos 6 primeiros digitos.</summary>
        public string Responde(string cmd)
        {
            string[] t = cmd.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string nome = t.Length > 0 ? t[0].ToUpperInvariant() : "";
            try
            {
                switch (nome)
                {
                    case "TICKET":
                        if (ticket == null) return "TICKET BILLING IS OFF\r\n";
                        return t.Length > 1 && t[1] == ticket ? "OK\r\n" : "ERRO Ticket invalido\r\n";
                    case "REGISTRY":
                        return "OK";
                    case "REVGEOCODE":
                    case "REVGEOCODEKM":
                    case "REVGEOCODEDIST":
                    case "REVGEOCODEXY":
                        return Reverso(nome, t);
                    case "MATCHGEOCODE":
                    case "MATCHGEOCODEKM":
                    case "MATCHGEOCODEGEN":
                        return Linhas(Match(nome, Opcoes(cmd), 1));
                    case "NMATCHGEOCODE":
                    case "NMATCHGEOCODEKM":
                        Dictionary<string, string> op = Opcoes(cmd);
                        return Quadro(Match(nome, op, Qtde(op)));
                    case "CEPGEOCODE":
                        return Quadro(Cep(Opcoes(cmd)));
                    case "NMATCHCITY":
                        return Quadro(Cidades(Opcoes(cmd)));
                    case "BUSCAENDERECO":
                        return Quadro(Busca(Opcoes(cmd)));
                    case "XCERCA1":
                        return Quadro(Cerca(t));
                }
            }
            catch (Exception ex)
            {
                return "ERRO Parametros invalidos: " + ex.Message.Replace('+', ' ') + "\r\n";
            }
            return "ERRO Comando desconhecido: " + nome + "\r\n";
        }

        static string Linhas(List<string> linhas)
        {
            return linhas.Count == 0 ? "NAO ENCONTRADO\r\n" : string.Concat(linhas.Select(l => l + "\r\n"));
        }

        static string Quadro(List<string> linhas)
        {
            string corpo = Linhas(linhas);
            return (Enc.GetByteCount(corpo) + 6).ToString("D6") + corpo;
        }

        // -Nome:valor ou -Nome:"valor"; uma opcao pode vir colada a aspa que fecha a anterior.
        static Dictionary<string, string> Opcoes(string cmd)
        {
            Dictionary<string, string> op = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(cmd, "-(\\w+):(?:\"([^\"]*)\"|([^\\s\"]*))"))
                op[m.Groups[1].Value] = (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value).Trim();
            return op;
        }

        static string Op(Dictionary<string, string> op, string nome)
        {
            string v;
            return op.TryGetValue(nome, out v) ? v : "";
        }

        static int Qtde(Dictionary<string, string> op)
        {
            return op.ContainsKey("Qtde") ? int.Parse(op["Qtde"]) : 10;
        }

        static double Num(string s)
        {
            return double.Parse(s.Replace(',', '.'), Inv);
        }

        static string Dobra(string s)
        {
            string d = s.Trim().ToUpperInvariant().Normalize(NormalizationForm.FormD);
            return new string(d.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
        }

        static string[] Palavras(string s)
        {
            return Dobra(s).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // Distancia em metros de (x, y) ao segmento; t e a posicao (0 a 1) do ponto mais proximo.
        static double Distancia(double x, double y, double x1, double y1, double x2, double y2, out double t)
        {
            double c = Math.Cos(y * Math.PI / 180);
            double ax = (x1 - x) * c, ay = y1 - y, dx = (x2 - x1) * c, dy = y2 - y1;
            double len2 = dx * dx + dy * dy;
            t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, -(ax * dx + ay * dy) / len2));
            double px = ax + t * dx, py = ay + t * dy;
            return Math.Sqrt(px * px + py * py) * MetrosPorGrau;
        }

        // Endereco no ponto t do segmento, com x y (em Mercator se latim).
        static string Endereco(Segmento s, double t, bool comXY, bool latim)
        {
            int nro = s.NroIni + (int)Math.Round(t * (s.NroFim - s.NroIni));
            string linha = string.Join(";", s.Rua, nro.ToString(Inv), s.Bairro, s.Cidade, s.Uf, s.Cep);
            if (!comXY) return linha;
            double x = s.X1 + t * (s.X2 - s.X1), y = s.Y1 + t * (s.Y2 - s.Y1);
            if (!latim) return linha + ";" + x.ToString("F6", Inv) + ";" + y.ToString("F6", Inv);
            double mx = x * Math.PI / 180 * RaioMercator;
            double my = Math.Log(Math.Tan(Math.PI / 4 + y * Math.PI / 360)) * RaioMercator;
            return linha + ";" + mx.ToString("F2", Inv) + ";" + my.ToString("F2", Inv);
        }

        static string Reverso(string nome, string[] t)
        {
            double x = Num(t[1]), y = Num(t[2]);
            bool latim = t.Skip(3).Contains("TRUE");
            List<string> resto = t.Skip(3).Where(s => s != "TRUE").ToList();
            if (latim)
            {
                x = x / RaioMercator * 180 / Math.PI;
                y = (2 * Math.Atan(Math.Exp(y / RaioMercator)) - Math.PI / 2) * 180 / Math.PI;
            }
            double melhor = double.MaxValue, tm = 0, ts;
            Segmento seg = null;
            foreach (Segmento s in Base)
            {
                double d = Distancia(x, y, s.X1, s.Y1, s.X2, s.Y2, out ts);
                if (d < melhor) { melhor = d; seg = s; tm = ts; }
            }
            double limite = nome == "REVGEOCODEDIST" ? Num(resto[0]) : nome == "REVGEOCODEXY" && resto.Count > 0 ? Num(resto[0]) : 0;
            if (limite > 0 && melhor > limite) return "NAO ENCONTRADO\r\n";
            string linha = Endereco(seg, tm, nome == "REVGEOCODEXY", latim);
            if (nome == "REVGEOCODEKM") linha += ";" + (melhor / 1000).ToString("F3", Inv);
            return linha + "\r\n";
        }

        // Segmentos da rua e cidade pedidas, o que contem -Nro primeiro; x y do numero no segmento.
        static List<string> Match(string nome, Dictionary<string, string> op, int qtde)
        {
            string[] rua = Palavras(Op(op, "Rua"));
            string cidade = Dobra(Op(op, "Cidade"));
            int nro = Nro(op);
            bool latim = Dobra(Op(op, "LATIM")) == "TRUE";
            var achados = Base
                .Where(s => Dobra(s.Cidade) == cidade &&
                            (nome == "MATCHGEOCODEGEN" ? rua.All(p => Palavras(s.Rua).Contains(p)) : Dobra(s.Rua) == string.Join(" ", rua)))
                .Select(s => new { S = s, Fora = Math.Max(0, Math.Max(s.NroIni - nro, nro - s.NroFim)) })
                .OrderBy(a => a.Fora).Take(qtde);
            return achados.Select(a =>
            {
                string linha = Endereco(a.S, Posicao(a.S, nro), true, latim);
                if (nome.EndsWith("KM"))
                {
                    // Quilometros que o numero pedido fica alem da faixa do segmento.
                    linha += ";" + (Comprimento(a.S) * a.Fora / (a.S.NroFim - a.S.NroIni) / 1000).ToString("F3", Inv);
                }
                return linha;
            }).ToList();
        }

        static int Nro(Dictionary<string, string> op)
        {
            return Op(op, "Nro") == "" ? 0 : int.Parse(Op(op, "Nro"));
        }

        // Posicao (0 a 1) do numero no segmento, presa a sua faixa.
        static double Posicao(Segmento s, int nro)
        {
            return Math.Max(0, Math.Min(1, (double)(nro - s.NroIni) / (s.NroFim - s.NroIni)));
        }

        static double Comprimento(Segmento s)
        {
            double t;
            return Distancia(s.X1, s.Y1, s.X2, s.Y2, s.X2, s.Y2, out t);
        }

        static List<string> Cep(Dictionary<string, string> op)
        {
            int nro = Nro(op);
            bool latim = Dobra(Op(op, "LATIM")) == "TRUE";
            return Base.Where(s => s.Cep == Op(op, "Cep").Replace("-", ""))
                .Select(s => Endereco(s, Posicao(s, nro), true, latim))
                .Take(Qtde(op)).ToList();
        }

        static List<string> Cidades(Dictionary<string, string> op)
        {
            string prefixo = Dobra(Op(op, "Cidade"));
            return Base.Where(s => Dobra(s.Cidade).StartsWith(prefixo, StringComparison.Ordinal))
                .Select(s => s.Cidade + ";" + s.Uf).Distinct().Take(Qtde(op)).ToList();
        }

        // Segmentos com todas as palavras de -Endereco; com -Coord, o mais proximo primeiro e so ate -Raio metros.
        static List<string> Busca(Dictionary<string, string> op)
        {
            string[] palavras = Palavras(Op(op, "Endereco"));
            bool latim = Dobra(Op(op, "LATIM")) == "TRUE";
            string coord = Op(op, "Coord");
            double raio = Op(op, "Raio") == "" ? 0 : Num(Op(op, "Raio"));
            var achados = Base.Where(s => palavras.All(p => Palavras(s.Rua + " " + s.Bairro + " " + s.Cidade + " " + s.Uf).Contains(p)))
                .Select(s =>
                {
                    double t = 0.5, d = 0;
                    if (coord != "")
                    {
                        string[] xy = coord.Split(';');
                        d = Distancia(Num(xy[0]), Num(xy[1]), s.X1, s.Y1, s.X2, s.Y2, out t);
                    }
                    return new { S = s, T = t, D = d };
                })
                .Where(a => coord == "" || raio <= 0 || a.D <= raio)
                .OrderBy(a => a.D).Take(Qtde(op));
            return achados.Select(a => Endereco(a.S, a.T, true, latim) + (coord == "" ? "" : ";" + a.D.ToString("F0", Inv))).ToList();
        }

        // XCERCA1 POLIGONO:x,y;x,y;... [RAIO:m] x,y x,y ...: DENTRO ou FORA para cada ponto.
        static List<string> Cerca(string[] t)
        {
            double[][] pol = t[1].Substring(t[1].IndexOf(':') + 1).Split(';').Select(v => v.Split(',').Select(Num).ToArray()).ToArray();
            int i = 2;
            double raio = 0;
            if (t.Length > 2 && t[2].ToUpperInvariant().StartsWith("RAIO:"))
                raio = Num(t[i++].Substring(5));
            List<string> linhas = new List<string>();
            for (; i < t.Length; i++)
            {
                double[] p = t[i].Split(',').Select(Num).ToArray();
                bool dentro = false;
                double borda = double.MaxValue, ts;
                for (int a = 0, b = pol.Length - 1; a < pol.Length; b = a++)
                {
                    if ((pol[a][1] > p[1]) != (pol[b][1] > p[1]) &&
                        p[0] < (pol[b][0] - pol[a][0]) * (p[1] - pol[a][1]) / (pol[b][1] - pol[a][1]) + pol[a][0])
                        dentro = !dentro;
                    borda = Math.Min(borda, Distancia(p[0], p[1], pol[a][0], pol[a][1], pol[b][0], pol[b][1], out ts));
                }
                linhas.Add(t[i] + " " + (dentro || borda <= raio ? "DENTRO" : "FORA"));
            }
            return linhas;
        }
    }
}
