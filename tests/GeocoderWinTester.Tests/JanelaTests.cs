using System;
using System.Windows.Forms;
using GeocoderWinTesterMulti;
using Xunit;

namespace GeocoderWinTester.Tests
{
    /// <summary>Os trabalhos da janela, pelos botoes de Form1, contra o geocoder de teste.</summary>
    public class JanelaTests
    {
        const string Exemplo100 = Geocoder.Exemplo100;

        [Fact]
        public void Conectar_AutenticaOTicketEHabilitaOsComandos()
        {
            using (Janela j = new Janela(conecta: false))
            {
                int antes = Geocoder.Servidor.Respondidos;
                j.Clica("cmdConectar");
                Assert.Empty(j.Mensagens);
                Assert.Equal(antes + 1, Geocoder.Servidor.Respondidos);
                Assert.False(j.C<Button>("cmdConectar").Enabled);
                Assert.True(j.C<Button>("btautent").Enabled);
                Assert.True(j.C<TabControl>("tabControl1").Enabled);
            }
        }

        [Fact]
        public void Autenticar_MostraOK()
        {
            using (Janela j = new Janela())
            {
                j.Clica("btautent");
                Assert.Equal(new[] { "OK\r\n" }, j.Mensagens);
            }
        }

        [Fact]
        public void Desconectar_FechaOPoolEUmComandoNaoChegaAoServidor()
        {
            using (Janela j = new Janela())
            {
                j.Clica("cmdDesconectar");
                Assert.True(j.C<Button>("cmdConectar").Enabled);
                Assert.False(j.C<TabControl>("tabControl1").Enabled);
                int antes = Geocoder.Servidor.Respondidos;
                Assert.Throws<Exception>(() => j.Form.ObjGeocode.GeoCodeNew(-46.71, -23.55));
                Assert.Equal(antes, Geocoder.Servidor.Respondidos);
            }
        }

        [Fact]
        public void RevGeocoder_UmaRespostaPorPasso()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("nreqs").Value = 2;
                j.C<NumericUpDown>("numPassoX").Value = 0.004m;
                j.Clica("cmdRevGeocoder");
                Assert.StartsWith("0000000001 : " + Exemplo100 + "\r\n\r\n0000000002 : Rua Exemplo;300;", j.Geo);
                Assert.Contains("Tempo Gasto: ", j.Geo);
                Assert.Equal(-46.702m, j.C<NumericUpDown>("numX").Value);
            }
        }

        [Fact]
        public void RevGeocoderDist_EnviaORaio()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("numY").Value = -23.551m; // a 111 m da Rua Exemplo
                j.C<TextBox>("txtRaio").Text = "50";
                j.Clica("cmdRevGeocoderDist");
                Assert.Equal("NAO ENCONTRADO\r\n", j.Geo);
            }
        }

        [Fact]
        public void RevGeocoderKM_TrazADistancia()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("numY").Value = -23.551m;
                j.Clica("bRevGeocoderKM");
                Assert.StartsWith("     1 : " + Exemplo100 + ";0.111\r\n", j.Geo);
            }
        }

        [Fact]
        public void RevGeocoderXY_TrazOPontoMaisProximo()
        {
            using (Janela j = new Janela())
            {
                j.C<NumericUpDown>("numY").Value = -23.551m;
                j.Clica("button8");
                Assert.StartsWith("     1 : " + Exemplo100 + ";-46.710000;-23.550000\r\n", j.Geo);
            }
        }

        [Fact]
        public void MatchGeocoder_AchaORuaENumero()
        {
            using (Janela j = new Janela())
            {
                j.Clica("cmdMatchGeocoder");
                Assert.Equal(Exemplo100 + ";-46.710000;-23.550000\r\n", j.Geo);
            }
        }

        [Fact]
        public void MatchGeocoderGen_AchaPorPalavraDaRua()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtRua").Text = "exemplo";
                j.C<TextBox>("txtCidade").Text = "SAO PAULO";
                j.Clica("button9");
                Assert.Equal(Exemplo100 + ";-46.710000;-23.550000\r\n", j.Geo);
            }
        }

        [Fact]
        public void MatchGeocoderKM_NumeroForaDaFaixa()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtNumero").Text = "500";
                j.Clica("bMatchGeocoderKM");
                Assert.Equal("Rua Exemplo;399;Centro;São Paulo;SP;01234000;-46.704000;-23.550000;0.208\r\n", j.Geo);
            }
        }

        [Fact]
        public void NMatchGeocoder_TodosOsSegmentosDaRuaNaCidade()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtNumero").Text = "300";
                j.Clica("NMatchGeocoder");
                Assert.Equal("Rua Exemplo;300;Centro;São Paulo;SP;01234000;-46.706000;-23.550000\r\n" +
                             "Rua Exemplo;199;Centro;São Paulo;SP;01234000;-46.708000;-23.550000\r\n", j.Geo);
            }
        }

        [Fact]
        public void NMatchGeocoderKM_ComLatimEmMercator()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtNumero").Text = "300";
                j.C<CheckBox>("cBLatim").Checked = true;
                j.Clica("bNMatchGeocoderKM");
                Assert.StartsWith("Rua Exemplo;300;Centro;São Paulo;SP;01234000;-5199288.14;-2698668.74;0.000\r\n", j.Geo);
            }
        }

        [Fact]
        public void CepGeocoder_SegmentosDoCep()
        {
            using (Janela j = new Janela())
            {
                j.Clica("cmdCepGeocoder");
                Assert.Equal(Exemplo100 + ";-46.710000;-23.550000\r\n" +
                             "Rua Exemplo;201;Centro;São Paulo;SP;01234000;-46.708000;-23.550000\r\n", j.Geo);
            }
        }

        [Fact]
        public void CidadeAutoComplit_CidadesQueComecamComOTexto()
        {
            using (Janela j = new Janela())
            {
                j.C<TextBox>("txtCidade").Text = "São";
                j.Clica("cmdCidadeAutoComplit");
                Assert.Equal("São Paulo;SP\r\nSão Bernardo do Campo;SP\r\n", j.Geo);
            }
        }

        [Fact]
        public void BuscaEndereco_ComCoordenadaERaio()
        {
            using (Janela j = new Janela())
            {
                j.C<CheckBox>("cBUsaCoordenada").Checked = true;
                j.C<CheckBox>("cBUsaRaio").Checked = true;
                j.Clica("bBUSCAENDERECO");
                Assert.Equal(Exemplo100 + ";-46.710000;-23.550000;0\r\n", j.Geo);
            }
        }

        [Fact]
        public void Geometria_MarcaOsPontosDentroEFora()
        {
            using (Janela j = new Janela())
            {
                string resultado = null;
                j.AoAbrirDialogo = dialogo =>
                {
                    Assert.IsType<FGeometria>(dialogo);
                    ((Button)dialogo.Controls.Find("bEnviar", false)[0]).PerformClick();
                    resultado = dialogo.Controls.Find("txtResultado", false)[0].Text;
                };
                j.Clica("button11");
                Assert.Equal("-46.71,-23.55 DENTRO\r\n-46.60,-23.50 FORA\r\n", resultado);
                Assert.Empty(j.Mensagens);
            }
        }

        [Theory]
        [InlineData("textBox1", "cmdConectar", "Informe o Ip do Servidor")]
        [InlineData("txtRua", "cmdMatchGeocoder", "Informe a Rua")]
        [InlineData("txtCidade", "NMatchGeocoder", "Informe a Cidade")]
        [InlineData("txtCep", "cmdCepGeocoder", "Informe o Cep")]
        [InlineData("txtCidade", "cmdCidadeAutoComplit", "Informe a Cidade!")]
        public void CampoVazio_AvisaSemEnviar(string campo, string botao, string aviso)
        {
            using (Janela j = new Janela(conecta: botao != "cmdConectar"))
            {
                j.C<TextBox>(campo).Text = " ";
                int antes = Geocoder.Servidor.Respondidos;
                j.Clica(botao);
                Assert.Equal(new[] { aviso }, j.Mensagens);
                Assert.Equal(antes, Geocoder.Servidor.Respondidos);
            }
        }
    }
}
