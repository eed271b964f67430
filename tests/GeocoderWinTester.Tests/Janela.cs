using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GeocoderServer;
using GeocoderWinTester;
using Xunit;

// O pool de sockets e estatico: um teste de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GeocoderWinTester.Tests
{
    /// <summary>O geocoder de teste, numa porta livre.</summary>
    static class Geocoder
    {
        public static readonly string Ticket = ConfigurationManager.AppSettings["strTicket"];
        public static readonly ServidorGeocoder Servidor = new ServidorGeocoder(Ticket);
        public static readonly int Porta = Servidor.Iniciar(0);
        /// <summary>A resposta do geocoder de teste para X -46.71, Y -23.55.</summary>
        public const string Exemplo100 = "Rua Exemplo;100;Centro;São Paulo;SP;01234000";
    }

    /// <summary>
    /// Form1 aberto como o programa o abre, com a porta apontada para o geocoder de teste. Um formulario modal que um clique abre (MessageBox ou
    /// FGeometria) e tratado e fechado pelo vigia, e o texto de cada MessageBox vai para Mensagens.
    /// </summary>
    sealed class Janela : IDisposable
    {
        public readonly Form1 Form;
        public readonly List<string> Mensagens = new List<string>();
        public Action<Form> AoAbrirDialogo;
        readonly System.Windows.Forms.Timer vigia = new System.Windows.Forms.Timer { Interval = 100 };

        public Janela(bool conecta = true)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form = new Form1();
            Form.Show();
            C<NumericUpDown>("nupPorta").Value = Geocoder.Porta;
            vigia.Tick += Vigia;
            vigia.Start();
            if (conecta)
            {
                Clica("cmdConectar");
                Assert.Empty(Mensagens);
            }
        }

        void Vigia(object sender, EventArgs e)
        {
            foreach (Form aberto in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                Action<Form> dialogo = AoAbrirDialogo;
                AoAbrirDialogo = null;
                if (dialogo != null)
                    dialogo(aberto);
                else
                    Mensagens.Add((string)aberto.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aberto));
                aberto.Close();
            }
        }

        public T C<T>(string nome) where T : Control
        {
            return (T)(Form.Controls.Find(nome, true).FirstOrDefault()
                ?? typeof(Form1).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));
        }

        public void Clica(string botao)
        {
            C<Button>(botao).PerformClick();
        }

        /// <summary>Chama pelo nome o handler de um botao que Form1_Load esconde.</summary>
        public void Invoca(string handler)
        {
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { null, EventArgs.Empty });
        }

        public string Geo
        {
            get { return C<TextBox>("txtGeo").Text; }
        }

        public void Espera(Func<bool> condicao)
        {
            DateTime limite = DateTime.Now.AddSeconds(10);
            while (!condicao())
            {
                Assert.True(DateTime.Now < limite, "tempo esgotado");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            vigia.Stop();
            Form.ObjGeocode.Desconectar();
            Form.Close();
            Form.Dispose();
        }
    }
}
