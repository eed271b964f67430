/*
 * Drives a geocoding client object (CGeocoderBLL) against a server whose IP, port and ticket are
 * first loaded from the app config and can then be edited on the form. The user connects first,
 * which enables the command tabs. Each command button then reads the address or coordinate fields
 * and builds a text command or a coordinate call. It repeats that the number of times in the
 * repetition field, steps the X and Y fields after each call and shows the joined replies in the
 * bottom text box. The "Repetir" handlers reconnect and disconnect on every iteration, log to a
 * per-process file and can run until a stop flag is set. The asynchronous handlers fire many
 * requests without waiting and let completion callbacks append results to text files, serialized
 * by one shared mutex.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CGeocoderBLL;
using System.Configuration;
using System.Globalization;
using System.Diagnostics;
using System.Net.Sockets;
using System.IO;
using System.Text;

namespace GeocoderWinTester
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox txtCep;
        private System.Windows.Forms.TextBox txtUF;
        private System.Windows.Forms.TextBox txtCidade;
        private System.Windows.Forms.TextBox txtBairro;
        private System.Windows.Forms.TextBox txtNumero;
        private System.Windows.Forms.TextBox txtRua;
        private System.Windows.Forms.TextBox txtTicket;
        /// <summary>
        /// Holds the server IP. cmdConectar_Click, conectar, button14_Click and testeHTTP read it,
        /// and each of the three connect paths refuses to run while it is blank.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Multiline output box docked at the bottom. Every handler overwrites its Text with its
        /// latest replies or error message rather than appending to what was there.
        /// </summary>
        private System.Windows.Forms.TextBox txtGeo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btautent;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Amount added to numY after each request by every looping handler.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPassoY;
        /// <summary>
        /// Amount added to numX after each request by every looping handler.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numPassoX;
        /// <summary>
        /// Repetition count, read with Convert.ToInt32. A negative value makes the Repetir handlers
        /// run without a fixed end, while the plain loops then run zero times.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nreqs;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button cmdDesconectar;
        private System.Windows.Forms.Button cmdConectar;
        /// <summary>
        /// Server port, cast to int for the client and parsed from text for the raw TCP test.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nupPorta;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Current latitude-like coordinate, used both as input and as a running cursor: loops
        /// write the stepped value back, so the next click continues from where the last one
        /// stopped.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numY;
        /// <summary>
        /// Current longitude-like coordinate, stepped and written back the same way as numY.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numX;
        private System.Windows.Forms.Button cmdRevGeocoder;
        private System.Windows.Forms.Button cmdMatchGeocoder;
        private System.Windows.Forms.Button NMatchGeocoder;
        private System.Windows.Forms.Button cmdCepGeocoder;
        private System.Windows.Forms.Button cmdCidadeAutoComplit;
        private System.Windows.Forms.Button cmdRevGeocoderDist;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtRaio;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        /// <summary>
        /// Despite its prefix this is a text box; it holds the raw request line that testeHTTP
        /// sends over TCP.
        /// </summary>
        private System.Windows.Forms.TextBox cmdHTTP;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        /// <summary>
        /// Server address read only by revGeocodeThread, which builds its own client from it and
        /// porta instead of using objGeocode.
        /// </summary>
        public string ip;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.CheckBox checkBoxAutenticar;

        /// <summary>
        /// Designer container; Dispose releases it only when it has been created.
        /// </summary>
        private System.ComponentModel.Container components = null;		

        /// <summary>
        /// The one client shared by all handlers on the UI thread. It is created in the
        /// constructor, so ObjGeocode is never null once the form exists.
        /// </summary>
        private CGeocoderBLL.CGeocoderBLL objGeocode = null;
        public  CGeocoderBLL.CGeocoderBLL  ObjGeocode
        {
            get { return objGeocode; }
        }

        /// <summary>
        /// en-US number format with user overrides turned off (second argument false), so a period
        /// is the decimal separator whatever the Windows settings are. It is static, so every Form1
        /// instance shares it, and it is passed to the Convert calls on coordinates and the radius
        /// in the async handlers.
        /// </summary>
        public static System.Globalization.NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;  
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button bRevGeocoderKM;
        private System.Windows.Forms.Button bNMatchGeocoderKM;
        private System.Windows.Forms.Button bMatchGeocoderKM;
        private System.Windows.Forms.TextBox txtPais;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button bBUSCAENDERECO;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Connection count passed to Conectar by every connect path. Form1_Load disables it, so it
        /// keeps its designer value of 1 unless code changes it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nUD_numConexoes;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.Button button14;
        /// <summary>
        /// When checked, bBUSCAENDERECO_Click adds the current X;Y pair as a -Coord token.
        /// </summary>
        private System.Windows.Forms.CheckBox cBUsaCoordenada;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// When checked, bBUSCAENDERECO_Click adds the radius text as a -Raio token.
        /// </summary>
        private System.Windows.Forms.CheckBox cBUsaRaio;
        /// <summary>
        /// When checked, text commands gain -LATIM:"TRUE" and coordinate calls receive true as
        /// their last argument.
        /// </summary>
        private System.Windows.Forms.CheckBox cBLatim;
        /// <summary>
        /// Port paired with ip for revGeocodeThread.
        /// </summary>
        public int porta;

        /// <summary>
        /// Serializes the completion callbacks that append to RevGeocodeXY_Async.txt and
        /// RevGeocodeKM_Async.txt. Both callbacks share this one mutex, so an XY write and a KM
        /// write also wait for each other. A Mutex is owned by a thread, so ReleaseMutex must run
        /// on the same thread that called WaitOne.
        /// </summary>
        private System.Threading.Mutex mutexArquivo = new System.Threading.Mutex();
        /// <summary>
        /// Stop flag for the Repetir loops. Each loop resets it to false on entry and tests it at
        /// the top of every iteration, and button3_Click sets it. The click is only seen while a
        /// loop runs because the loop calls Application.DoEvents, which handles pending UI messages
        /// in the middle of the handler.
        /// </summary>
        private bool pararRepeticoes = false;

        public Form1()
        {			
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The client is created after the controls, and nothing is connected yet; Conectar is
            // only called from the connect handlers.
            objGeocode = new CGeocoderBLL.CGeocoderBLL();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not when called from
            // the finalizer path with disposing false.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.txtCep = new System.Windows.Forms.TextBox();
			this.txtUF = new System.Windows.Forms.TextBox();
			this.txtCidade = new System.Windows.Forms.TextBox();
			this.txtBairro = new System.Windows.Forms.TextBox();
			this.txtNumero = new System.Windows.Forms.TextBox();
			this.txtRua = new System.Windows.Forms.TextBox();
			this.txtTicket = new System.Windows.Forms.TextBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.txtGeo = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.btautent = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.numPassoY = new System.Windows.Forms.NumericUpDown();
			this.numPassoX = new System.Windows.Forms.NumericUpDown();
			this.nreqs = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cmdDesconectar = new System.Windows.Forms.Button();
			this.cmdConectar = new System.Windows.Forms.Button();
			this.nupPorta = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.numY = new System.Windows.Forms.NumericUpDown();
			this.numX = new System.Windows.Forms.NumericUpDown();
			this.cmdRevGeocoder = new System.Windows.Forms.Button();
			this.cmdMatchGeocoder = new System.Windows.Forms.Button();
			this.NMatchGeocoder = new System.Windows.Forms.Button();
			this.cmdCepGeocoder = new System.Windows.Forms.Button();
			this.cmdCidadeAutoComplit = new System.Windows.Forms.Button();
			this.cmdRevGeocoderDist = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.txtRaio = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.cmdHTTP = new System.Windows.Forms.TextBox();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.checkBoxAutenticar = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cBLatim = new System.Windows.Forms.CheckBox();
			this.nUD_numConexoes = new System.Windows.Forms.NumericUpDown();
			this.txtPais = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cBUsaRaio = new System.Windows.Forms.CheckBox();
			this.bBUSCAENDERECO = new System.Windows.Forms.Button();
			this.cBUsaCoordenada = new System.Windows.Forms.CheckBox();
			this.bNMatchGeocoderKM = new System.Windows.Forms.Button();
			this.bMatchGeocoderKM = new System.Windows.Forms.Button();
			this.bRevGeocoderKM = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.button14 = new System.Windows.Forms.Button();
			this.button13 = new System.Windows.Forms.Button();
			this.button12 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.button11 = new System.Windows.Forms.Button();
			this.button10 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPassoY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPassoX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nreqs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nupPorta)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nUD_numConexoes)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtCep
			// 
			this.txtCep.Location = new System.Drawing.Point(59, 144);
			this.txtCep.Name = "txtCep";
			this.txtCep.Size = new System.Drawing.Size(80, 20);
			this.txtCep.TabIndex = 70;
			this.txtCep.Text = "01234000";
			// 
			// txtUF
			// 
			this.txtUF.Location = new System.Drawing.Point(239, 220);
			this.txtUF.Name = "txtUF";
			this.txtUF.Size = new System.Drawing.Size(26, 20);
			this.txtUF.TabIndex = 68;
			this.txtUF.Text = "SP";
			// 
			// txtCidade
			// 
			this.txtCidade.Location = new System.Drawing.Point(59, 220);
			this.txtCidade.Name = "txtCidade";
			this.txtCidade.Size = new System.Drawing.Size(156, 20);
			this.txtCidade.TabIndex = 66;
			this.txtCidade.Text = "São Paulo";
			// 
			// txtBairro
			// 
			this.txtBairro.Location = new System.Drawing.Point(242, 195);
			this.txtBairro.Name = "txtBairro";
			this.txtBairro.Size = new System.Drawing.Size(123, 20);
			this.txtBairro.TabIndex = 64;
			// 
			// txtNumero
			// 
			this.txtNumero.Location = new System.Drawing.Point(59, 195);
			this.txtNumero.Name = "txtNumero";
			this.txtNumero.Size = new System.Drawing.Size(56, 20);
			this.txtNumero.TabIndex = 62;
			this.txtNumero.Text = "100";
			// 
			// txtRua
			// 
			this.txtRua.Location = new System.Drawing.Point(59, 172);
			this.txtRua.Name = "txtRua";
			this.txtRua.Size = new System.Drawing.Size(306, 20);
			this.txtRua.TabIndex = 60;
			this.txtRua.Text = "Rua Exemplo";
			// 
			// txtTicket
			// 
			this.txtTicket.Location = new System.Drawing.Point(99, 248);
			this.txtTicket.Name = "txtTicket";
			this.txtTicket.Size = new System.Drawing.Size(267, 20);
			this.txtTicket.TabIndex = 56;
			this.txtTicket.Text = "XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(59, 272);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(136, 20);
			this.textBox1.TabIndex = 44;
			this.textBox1.Text = "10.243.1.119";
			// 
			// txtGeo
			// 
			this.txtGeo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtGeo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtGeo.Location = new System.Drawing.Point(0, 354);
			this.txtGeo.Multiline = true;
			this.txtGeo.Name = "txtGeo";
			this.txtGeo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtGeo.Size = new System.Drawing.Size(684, 262);
			this.txtGeo.TabIndex = 43;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(28, 144);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(32, 16);
			this.label14.TabIndex = 69;
			this.label14.Text = "Cep:";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(214, 224);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(23, 16);
			this.label13.TabIndex = 67;
			this.label13.Text = "UF:";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 220);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(44, 16);
			this.label12.TabIndex = 65;
			this.label12.Text = "Cidade:";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(203, 195);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 16);
			this.label11.TabIndex = 63;
			this.label11.Text = "Bairro:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(36, 198);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(23, 17);
			this.label10.TabIndex = 61;
			this.label10.Text = "Nº:";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(28, 172);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 16);
			this.label9.TabIndex = 59;
			this.label9.Text = "Rua:";
			// 
			// btautent
			// 
			this.btautent.Enabled = false;
			this.btautent.Location = new System.Drawing.Point(173, 9);
			this.btautent.Name = "btautent";
			this.btautent.Size = new System.Drawing.Size(104, 32);
			this.btautent.TabIndex = 58;
			this.btautent.Text = "Autenticar";
			this.btautent.Click += new System.EventHandler(this.btautent_Click);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(20, 248);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 16);
			this.label8.TabIndex = 57;
			this.label8.Text = "Ticket:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(218, 118);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 55;
			this.label7.Text = "Repetições:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(230, 90);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(52, 16);
			this.label5.TabIndex = 54;
			this.label5.Text = "Passo Y:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(230, 58);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(52, 16);
			this.label6.TabIndex = 53;
			this.label6.Text = "Passo X:";
			// 
			// numPassoY
			// 
			this.numPassoY.DecimalPlaces = 6;
			this.numPassoY.Location = new System.Drawing.Point(286, 88);
			this.numPassoY.Maximum = new System.Decimal(new int[] {
																								180,
																								0,
																								0,
																								0});
			this.numPassoY.Minimum = new System.Decimal(new int[] {
																								180,
																								0,
																								0,
																								-2147483648});
			this.numPassoY.Name = "numPassoY";
			this.numPassoY.Size = new System.Drawing.Size(80, 20);
			this.numPassoY.TabIndex = 52;
			// 
			// numPassoX
			// 
			this.numPassoX.DecimalPlaces = 6;
			this.numPassoX.Location = new System.Drawing.Point(286, 54);
			this.numPassoX.Maximum = new System.Decimal(new int[] {
																								180,
																								0,
																								0,
																								0});
			this.numPassoX.Minimum = new System.Decimal(new int[] {
																								180,
																								0,
																								0,
																								-2147483648});
			this.numPassoX.Name = "numPassoX";
			this.numPassoX.Size = new System.Drawing.Size(80, 20);
			this.numPassoX.TabIndex = 51;
			// 
			// nreqs
			// 
			this.nreqs.Location = new System.Drawing.Point(286, 116);
			this.nreqs.Maximum = new System.Decimal(new int[] {
																							65000,
																							0,
																							0,
																							0});
			this.nreqs.Minimum = new System.Decimal(new int[] {
																						1,
																						0,
																						0,
																						-2147483648});
			this.nreqs.Name = "nreqs";
			this.nreqs.Size = new System.Drawing.Size(80, 20);
			this.nreqs.TabIndex = 50;
			this.nreqs.Value = new System.Decimal(new int[] {
																						1,
																						0,
																						0,
																						0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(229, 274);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(36, 20);
			this.label4.TabIndex = 49;
			this.label4.Text = "Porta:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(40, 276);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(20, 16);
			this.label3.TabIndex = 48;
			this.label3.Text = "IP:";
			// 
			// cmdDesconectar
			// 
			this.cmdDesconectar.Enabled = false;
			this.cmdDesconectar.Location = new System.Drawing.Point(285, 9);
			this.cmdDesconectar.Name = "cmdDesconectar";
			this.cmdDesconectar.Size = new System.Drawing.Size(80, 32);
			this.cmdDesconectar.TabIndex = 47;
			this.cmdDesconectar.Text = "Desconectar";
			this.cmdDesconectar.Click += new System.EventHandler(this.cmdDesconectar_Click);
			// 
			// cmdConectar
			// 
			this.cmdConectar.Location = new System.Drawing.Point(19, 9);
			this.cmdConectar.Name = "cmdConectar";
			this.cmdConectar.Size = new System.Drawing.Size(84, 32);
			this.cmdConectar.TabIndex = 46;
			this.cmdConectar.Text = "Conectar";
			this.cmdConectar.Click += new System.EventHandler(this.cmdConectar_Click);
			// 
			// nupPorta
			// 
			this.nupPorta.Location = new System.Drawing.Point(306, 272);
			this.nupPorta.Maximum = new System.Decimal(new int[] {
																							65565,
																							0,
																							0,
																							0});
			this.nupPorta.Name = "nupPorta";
			this.nupPorta.Size = new System.Drawing.Size(60, 20);
			this.nupPorta.TabIndex = 45;
			this.nupPorta.Value = new System.Decimal(new int[] {
																						50001,
																						0,
																						0,
																						0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(28, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 42;
			this.label2.Text = "Y ini:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(28, 58);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 41;
			this.label1.Text = "X ini:";
			// 
			// numY
			// 
			this.numY.DecimalPlaces = 6;
			this.numY.Location = new System.Drawing.Point(59, 88);
			this.numY.Maximum = new System.Decimal(new int[] {
																						180,
																						0,
																						0,
																						0});
			this.numY.Minimum = new System.Decimal(new int[] {
																						180,
																						0,
																						0,
																						-2147483648});
			this.numY.Name = "numY";
			this.numY.Size = new System.Drawing.Size(80, 20);
			this.numY.TabIndex = 40;
			this.numY.Value = new System.Decimal(new int[] {
																						2355,
																						0,
																						0,
																						-2147352576});
			// 
			// numX
			// 
			this.numX.DecimalPlaces = 6;
			this.numX.Location = new System.Drawing.Point(59, 56);
			this.numX.Maximum = new System.Decimal(new int[] {
																						180,
																						0,
																						0,
																						0});
			this.numX.Minimum = new System.Decimal(new int[] {
																						180,
																						0,
																						0,
																						-2147483648});
			this.numX.Name = "numX";
			this.numX.Size = new System.Drawing.Size(80, 20);
			this.numX.TabIndex = 39;
			this.numX.Value = new System.Decimal(new int[] {
																						4671,
																						0,
																						0,
																						-2147352576});
			// 
			// cmdRevGeocoder
			// 
			this.cmdRevGeocoder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.cmdRevGeocoder.Location = new System.Drawing.Point(15, 11);
			this.cmdRevGeocoder.Name = "cmdRevGeocoder";
			this.cmdRevGeocoder.Size = new System.Drawing.Size(114, 28);
			this.cmdRevGeocoder.TabIndex = 38;
			this.cmdRevGeocoder.Text = "RevGeocoder";
			this.cmdRevGeocoder.UseVisualStyleBackColor = false;
			this.cmdRevGeocoder.Click += new System.EventHandler(this.cmdEnviar_Click);
			// 
			// cmdMatchGeocoder
			// 
			this.cmdMatchGeocoder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.cmdMatchGeocoder.Location = new System.Drawing.Point(15, 83);
			this.cmdMatchGeocoder.Name = "cmdMatchGeocoder";
			this.cmdMatchGeocoder.Size = new System.Drawing.Size(114, 28);
			this.cmdMatchGeocoder.TabIndex = 71;
			this.cmdMatchGeocoder.Text = "MatchGeocoder";
			this.cmdMatchGeocoder.UseVisualStyleBackColor = false;
			this.cmdMatchGeocoder.Click += new System.EventHandler(this.button1_Click);
			// 
			// NMatchGeocoder
			// 
			this.NMatchGeocoder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.NMatchGeocoder.Location = new System.Drawing.Point(15, 155);
			this.NMatchGeocoder.Name = "NMatchGeocoder";
			this.NMatchGeocoder.Size = new System.Drawing.Size(114, 28);
			this.NMatchGeocoder.TabIndex = 72;
			this.NMatchGeocoder.Text = "NMatchGeocoder";
			this.NMatchGeocoder.UseVisualStyleBackColor = false;
			this.NMatchGeocoder.Click += new System.EventHandler(this.button2_Click);
			// 
			// cmdCepGeocoder
			// 
			this.cmdCepGeocoder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.cmdCepGeocoder.Location = new System.Drawing.Point(15, 191);
			this.cmdCepGeocoder.Name = "cmdCepGeocoder";
			this.cmdCepGeocoder.Size = new System.Drawing.Size(114, 28);
			this.cmdCepGeocoder.TabIndex = 73;
			this.cmdCepGeocoder.Text = "CepGeocoder";
			this.cmdCepGeocoder.UseVisualStyleBackColor = false;
			this.cmdCepGeocoder.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// cmdCidadeAutoComplit
			// 
			this.cmdCidadeAutoComplit.Location = new System.Drawing.Point(158, 265);
			this.cmdCidadeAutoComplit.Name = "cmdCidadeAutoComplit";
			this.cmdCidadeAutoComplit.Size = new System.Drawing.Size(115, 32);
			this.cmdCidadeAutoComplit.TabIndex = 74;
			this.cmdCidadeAutoComplit.Text = "CidadeAutoComplit";
			this.cmdCidadeAutoComplit.Click += new System.EventHandler(this.cmdCidadeAutoComplit_Click);
			// 
			// cmdRevGeocoderDist
			// 
			this.cmdRevGeocoderDist.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.cmdRevGeocoderDist.Location = new System.Drawing.Point(15, 47);
			this.cmdRevGeocoderDist.Name = "cmdRevGeocoderDist";
			this.cmdRevGeocoderDist.Size = new System.Drawing.Size(114, 28);
			this.cmdRevGeocoderDist.TabIndex = 77;
			this.cmdRevGeocoderDist.Text = "RevGeocoderDist";
			this.cmdRevGeocoderDist.UseVisualStyleBackColor = false;
			this.cmdRevGeocoderDist.Click += new System.EventHandler(this.cmdRevGeocoderDist_Click);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(28, 116);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(32, 16);
			this.label15.TabIndex = 78;
			this.label15.Text = "Raio:";
			// 
			// txtRaio
			// 
			this.txtRaio.Location = new System.Drawing.Point(59, 116);
			this.txtRaio.Name = "txtRaio";
			this.txtRaio.Size = new System.Drawing.Size(80, 20);
			this.txtRaio.TabIndex = 79;
			this.txtRaio.Text = "150";
			this.txtRaio.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(50, 145);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(146, 23);
			this.button2.TabIndex = 81;
			this.button2.Text = "Repetir NMatch";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click_1);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(87, 232);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 82;
			this.button3.Text = "Parar";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(50, 115);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(146, 23);
			this.button4.TabIndex = 83;
			this.button4.Text = "Repetir Match";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(50, 175);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(146, 23);
			this.button5.TabIndex = 84;
			this.button5.Text = "Repetir HTTP";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// cmdHTTP
			// 
			this.cmdHTTP.Location = new System.Drawing.Point(33, 205);
			this.cmdHTTP.Name = "cmdHTTP";
			this.cmdHTTP.Size = new System.Drawing.Size(179, 20);
			this.cmdHTTP.TabIndex = 85;
			this.cmdHTTP.Text = "HEAD / HTTP/1.0";
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(50, 55);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(146, 23);
			this.button6.TabIndex = 86;
			this.button6.Text = "Repetir RevGeocoder";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(50, 85);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(146, 23);
			this.button7.TabIndex = 87;
			this.button7.Text = "Repetir RevGeocoderDist";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// button8
			// 
			this.button8.Location = new System.Drawing.Point(142, 47);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(132, 28);
			this.button8.TabIndex = 88;
			this.button8.Text = "RevGeocoderXY";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// button9
			// 
			this.button9.Location = new System.Drawing.Point(15, 119);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(114, 28);
			this.button9.TabIndex = 89;
			this.button9.Text = "MatchGeocoderGen";
			this.button9.UseVisualStyleBackColor = true;
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// checkBoxAutenticar
			// 
			this.checkBoxAutenticar.AutoSize = true;
			this.checkBoxAutenticar.Location = new System.Drawing.Point(78, 31);
			this.checkBoxAutenticar.Name = "checkBoxAutenticar";
			this.checkBoxAutenticar.Size = new System.Drawing.Size(74, 17);
			this.checkBoxAutenticar.TabIndex = 90;
			this.checkBoxAutenticar.Text = "Autenticar";
			this.checkBoxAutenticar.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cBLatim);
			this.groupBox1.Controls.Add(this.nUD_numConexoes);
			this.groupBox1.Controls.Add(this.txtPais);
			this.groupBox1.Controls.Add(this.label16);
			this.groupBox1.Controls.Add(this.btautent);
			this.groupBox1.Controls.Add(this.tabControl1);
			this.groupBox1.Controls.Add(this.button10);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.numX);
			this.groupBox1.Controls.Add(this.numY);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.nupPorta);
			this.groupBox1.Controls.Add(this.cmdConectar);
			this.groupBox1.Controls.Add(this.cmdDesconectar);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.nreqs);
			this.groupBox1.Controls.Add(this.txtRaio);
			this.groupBox1.Controls.Add(this.numPassoX);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.numPassoY);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.txtCep);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.txtUF);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.txtCidade);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.txtBairro);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.txtNumero);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.txtRua);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.txtTicket);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(684, 354);
			this.groupBox1.TabIndex = 91;
			this.groupBox1.TabStop = false;
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// cBLatim
			// 
			this.cBLatim.AutoSize = true;
			this.cBLatim.Location = new System.Drawing.Point(307, 146);
			this.cBLatim.Name = "cBLatim";
			this.cBLatim.Size = new System.Drawing.Size(58, 17);
			this.cBLatim.TabIndex = 97;
			this.cBLatim.Text = "LATIM";
			this.cBLatim.UseVisualStyleBackColor = true;
			// 
			// nUD_numConexoes
			// 
			this.nUD_numConexoes.Location = new System.Drawing.Point(109, 17);
			this.nUD_numConexoes.Minimum = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.nUD_numConexoes.Name = "nUD_numConexoes";
			this.nUD_numConexoes.Size = new System.Drawing.Size(47, 20);
			this.nUD_numConexoes.TabIndex = 96;
			this.nUD_numConexoes.Value = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			// 
			// txtPais
			// 
			this.txtPais.Location = new System.Drawing.Point(299, 220);
			this.txtPais.Name = "txtPais";
			this.txtPais.Size = new System.Drawing.Size(66, 20);
			this.txtPais.TabIndex = 95;
			this.txtPais.Text = "BRASIL";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(271, 223);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(30, 17);
			this.label16.TabIndex = 94;
			this.label16.Text = "Pais:";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new System.Drawing.Point(384, 13);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(288, 329);
			this.tabControl1.TabIndex = 93;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.bNMatchGeocoderKM);
			this.tabPage1.Controls.Add(this.bMatchGeocoderKM);
			this.tabPage1.Controls.Add(this.bRevGeocoderKM);
			this.tabPage1.Controls.Add(this.button8);
			this.tabPage1.Controls.Add(this.cmdMatchGeocoder);
			this.tabPage1.Controls.Add(this.button11);
			this.tabPage1.Controls.Add(this.NMatchGeocoder);
			this.tabPage1.Controls.Add(this.cmdCepGeocoder);
			this.tabPage1.Controls.Add(this.cmdCidadeAutoComplit);
			this.tabPage1.Controls.Add(this.cmdRevGeocoderDist);
			this.tabPage1.Controls.Add(this.button9);
			this.tabPage1.Controls.Add(this.cmdRevGeocoder);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(280, 303);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Comandos 1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cBUsaRaio);
			this.groupBox2.Controls.Add(this.bBUSCAENDERECO);
			this.groupBox2.Controls.Add(this.cBUsaCoordenada);
			this.groupBox2.Location = new System.Drawing.Point(135, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(142, 91);
			this.groupBox2.TabIndex = 95;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "BUSCAENDERECO";
			// 
			// cBUsaRaio
			// 
			this.cBUsaRaio.AutoSize = true;
			this.cBUsaRaio.Location = new System.Drawing.Point(17, 67);
			this.cBUsaRaio.Name = "cBUsaRaio";
			this.cBUsaRaio.Size = new System.Drawing.Size(121, 17);
			this.cBUsaRaio.TabIndex = 95;
			this.cBUsaRaio.Text = "Usar Raio de Busca";
			this.cBUsaRaio.UseVisualStyleBackColor = true;
			// 
			// bBUSCAENDERECO
			// 
			this.bBUSCAENDERECO.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.bBUSCAENDERECO.Location = new System.Drawing.Point(6, 14);
			this.bBUSCAENDERECO.Name = "bBUSCAENDERECO";
			this.bBUSCAENDERECO.Size = new System.Drawing.Size(132, 28);
			this.bBUSCAENDERECO.TabIndex = 93;
			this.bBUSCAENDERECO.Text = "BUSCAENDERECO";
			this.bBUSCAENDERECO.UseVisualStyleBackColor = false;
			this.bBUSCAENDERECO.Click += new System.EventHandler(this.bBUSCAENDERECO_Click);
			// 
			// cBUsaCoordenada
			// 
			this.cBUsaCoordenada.AutoSize = true;
			this.cBUsaCoordenada.Location = new System.Drawing.Point(17, 45);
			this.cBUsaCoordenada.Name = "cBUsaCoordenada";
			this.cBUsaCoordenada.Size = new System.Drawing.Size(114, 17);
			this.cBUsaCoordenada.TabIndex = 94;
			this.cBUsaCoordenada.Text = "Usar Coordenadas";
			this.cBUsaCoordenada.UseVisualStyleBackColor = true;
			// 
			// bNMatchGeocoderKM
			// 
			this.bNMatchGeocoderKM.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.bNMatchGeocoderKM.Location = new System.Drawing.Point(142, 119);
			this.bNMatchGeocoderKM.Name = "bNMatchGeocoderKM";
			this.bNMatchGeocoderKM.Size = new System.Drawing.Size(132, 28);
			this.bNMatchGeocoderKM.TabIndex = 92;
			this.bNMatchGeocoderKM.Text = "NMatchGeocoderKM";
			this.bNMatchGeocoderKM.UseVisualStyleBackColor = false;
			this.bNMatchGeocoderKM.Click += new System.EventHandler(this.bNMatchGeocoderKM_Click);
			// 
			// bMatchGeocoderKM
			// 
			this.bMatchGeocoderKM.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.bMatchGeocoderKM.Location = new System.Drawing.Point(142, 83);
			this.bMatchGeocoderKM.Name = "bMatchGeocoderKM";
			this.bMatchGeocoderKM.Size = new System.Drawing.Size(132, 28);
			this.bMatchGeocoderKM.TabIndex = 91;
			this.bMatchGeocoderKM.Text = "MatchGeocoderKM";
			this.bMatchGeocoderKM.UseVisualStyleBackColor = false;
			this.bMatchGeocoderKM.Click += new System.EventHandler(this.bMatchGeocoderKM_Click);
			// 
			// bRevGeocoderKM
			// 
			this.bRevGeocoderKM.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.bRevGeocoderKM.Location = new System.Drawing.Point(142, 11);
			this.bRevGeocoderKM.Name = "bRevGeocoderKM";
			this.bRevGeocoderKM.Size = new System.Drawing.Size(132, 28);
			this.bRevGeocoderKM.TabIndex = 90;
			this.bRevGeocoderKM.Text = "RevGeocoderKM";
			this.bRevGeocoderKM.UseVisualStyleBackColor = false;
			this.bRevGeocoderKM.Click += new System.EventHandler(this.bRevGeocoderKM_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.Transparent;
			this.tabPage2.Controls.Add(this.button2);
			this.tabPage2.Controls.Add(this.button3);
			this.tabPage2.Controls.Add(this.button4);
			this.tabPage2.Controls.Add(this.checkBoxAutenticar);
			this.tabPage2.Controls.Add(this.button5);
			this.tabPage2.Controls.Add(this.cmdHTTP);
			this.tabPage2.Controls.Add(this.button6);
			this.tabPage2.Controls.Add(this.button7);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(280, 303);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Comandos 2";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.button14);
			this.tabPage3.Controls.Add(this.button13);
			this.tabPage3.Controls.Add(this.button12);
			this.tabPage3.Controls.Add(this.button1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(280, 303);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Comandos 3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// button14
			// 
			this.button14.Location = new System.Drawing.Point(51, 135);
			this.button14.Name = "button14";
			this.button14.Size = new System.Drawing.Size(179, 23);
			this.button14.TabIndex = 96;
			this.button14.Text = "Conectar com ipClient";
			this.button14.UseVisualStyleBackColor = true;
			this.button14.Click += new System.EventHandler(this.button14_Click);
			// 
			// button13
			// 
			this.button13.Location = new System.Drawing.Point(51, 93);
			this.button13.Name = "button13";
			this.button13.Size = new System.Drawing.Size(179, 23);
			this.button13.TabIndex = 95;
			this.button13.Text = "N RevGeocoder KM";
			this.button13.UseVisualStyleBackColor = true;
			this.button13.Click += new System.EventHandler(this.button13_Click);
			// 
			// button12
			// 
			this.button12.Location = new System.Drawing.Point(51, 18);
			this.button12.Name = "button12";
			this.button12.Size = new System.Drawing.Size(179, 23);
			this.button12.TabIndex = 94;
			this.button12.Text = "GeoCodeNewAsync";
			this.button12.UseVisualStyleBackColor = true;
			this.button12.Click += new System.EventHandler(this.button12_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(51, 55);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(179, 23);
			this.button1.TabIndex = 93;
			this.button1.Text = "N RevGeocoder XY";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click_3);
			// 
			// button11
			// 
			this.button11.Location = new System.Drawing.Point(15, 265);
			this.button11.Name = "button11";
			this.button11.Size = new System.Drawing.Size(83, 31);
			this.button11.TabIndex = 92;
			this.button11.Text = "Geometria";
			this.button11.UseVisualStyleBackColor = true;
			this.button11.Click += new System.EventHandler(this.button11_Click);
			// 
			// button10
			// 
			this.button10.Location = new System.Drawing.Point(31, 310);
			this.button10.Name = "button10";
			this.button10.Size = new System.Drawing.Size(84, 31);
			this.button10.TabIndex = 91;
			this.button10.Text = "REGISTRY";
			this.button10.UseVisualStyleBackColor = true;
			this.button10.Click += new System.EventHandler(this.button10_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(684, 616);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtGeo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "GeocoderWinTester C#";
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.numPassoY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPassoX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nreqs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nupPorta)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nUD_numConexoes)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // Starts the message loop with this form as the main window; closing it ends the
            // application.
            Application.Run(new Form1());
        }

       
        /// <summary>
        /// Connects the shared client using the IP, port, ticket and connection count from the
        /// form. The three properties must be set before Conectar, which receives only the count.
        /// On success it enables Autenticar, Desconectar and the command tabs and disables
        /// Conectar. On failure the message is shown and the button states stay as they were.
        /// </summary>
        private void cmdConectar_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // A blank or whitespace-only IP stops here with a prompt and focus on the field; no
            // property is set.
            if (textBox1.Text.Trim() == "" )
            {
                MessageBox.Show("Informe o Ip do Servidor");
                textBox1.Focus();
                Cursor.Current = Cursors.Default;
            }
            else
            {
                try
                {
                    ObjGeocode.IP      = textBox1.Text;
                    ObjGeocode.Porta = (int)nupPorta.Value;
                    ObjGeocode.Ticket = txtTicket.Text;
                    // The decimal is turned into text and parsed back. The control has no decimal
                    // places, so a value of 3 gives "3" and parses to 3.
                    ObjGeocode.Conectar( int.Parse(nUD_numConexoes.Value.ToString()));

                    cmdConectar.Enabled    = false;
                    btautent.Enabled       = true;
                    cmdDesconectar.Enabled = true;
                    tabControl1.Enabled    = true;
                    Cursor.Current = Cursors.Default;
                }
                catch ( System.Exception ex )
                {
                    MessageBox.Show(ex.Message.ToString());
                    Cursor.Current = Cursors.Default;
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Sends an authentication using the ticket text and a null second argument, then shows the
        /// server's reply exactly as returned. The button is enabled only by a successful connect.
        /// </summary>
        private void btautent_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                MessageBox.Show(ObjGeocode.Autentica(this.txtTicket.Text,null));
                Cursor.Current = Cursors.Default;
            }
            catch ( System.Exception ex )
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reverse-geocodes a run of points with GeoCodeNew, one request per repetition, starting
        /// from numX and numY. Each output line is the counter padded to ten digits and the reply,
        /// for example "0000000002 : " followed by the second answer. The elapsed time is appended
        /// even when an exception stopped the loop early.
        /// </summary>
        private void cmdEnviar_Click(object sender, System.EventArgs e)
        {
            DateTime TInicial = DateTime.Now;
            StringBuilder scanalGeoMsg = new StringBuilder();
            Cursor.Current = Cursors.WaitCursor;
            
            try
            {
                int Numero_de_Requisicoes = Convert.ToInt32(nreqs.Value);
                for(int ind=0 ; ind < Numero_de_Requisicoes ; ind++)
                {
                    scanalGeoMsg.AppendFormat("{0:D10} : ", ind + 1);
                    // The coordinates are read from the controls on each pass, so every request
                    // uses the value written back by the previous step.
                    scanalGeoMsg.Append( ObjGeocode.GeoCodeNew(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi),cBLatim.Checked) );
                    scanalGeoMsg.Append("\r\n");
                    // Worked example: X at -46.5, Passo X 0.25 and 3 repetitions send -46.5,
                    // -46.25 and -46.0 and leave the field at -45.75. If a sum falls outside the
                    // control's Minimum to Maximum range, setting Value throws
                    // ArgumentOutOfRangeException; the catch shows it and the partial output is
                    // still written below.
                    numX.Value = numX.Value + numPassoX.Value;
                    numY.Value = numY.Value + numPassoY.Value;
                }
            }
            catch ( System.Exception ex )
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;

            // The elapsed time is printed as hh:mm:ss.mmm with fixed widths, so 2.045 seconds
            // gives "00:00:02.045". TimeSpan.Hours excludes whole days, so a run over 24 hours
            // shows only the remainder.
            TimeSpan TempoGasto = ( DateTime.Now - TInicial);
            scanalGeoMsg.Append("\r\nTempo Gasto: ");
            scanalGeoMsg.AppendFormat("{0:D2}:{1:D2}:{2:D2}.{3:D3}", TempoGasto.Hours, TempoGasto.Minutes, TempoGasto.Seconds, TempoGasto.Milliseconds);
            txtGeo.Text = scanalGeoMsg.ToString();
        }
        
        /// <summary>
        /// Disconnects, clears the client's ticket and locks the tabs. If desconectar throws, it
        /// has already written the message to txtGeo and rethrows, so the catch here also shows it
        /// and the ticket is left as it was.
        /// </summary>
        private void cmdDesconectar_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                desconectar();
                ObjGeocode.Ticket        = "";
                tabControl1.Enabled   = false;
            }
            catch ( System.Exception ex )
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs MatchGeocode repeatedly with the address fields. An empty Cep becomes "00000000",
        /// an empty number "0" and an empty Bairro a single space, and these defaults are written
        /// back into the text boxes. Rua and Cidade are required, and a missing one stops the
        /// handler with a prompt and focus on that field.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string msgretorno = "";

                    try
                    {
                        // The repetition count is read again on every test of the loop condition,
                        // not once before the loop.
                        for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                        {
                            // The command is a run of -Key:"value" tokens, with Nro and Cep
                            // unquoted and a space placed inside the opening quote of Bairro. With
                            // an empty Bairro defaulted to " ", that token becomes -Bairro:"
                            // followed by two spaces and a closing quote. Field text is inserted
                            // as typed, with nothing escaped.
                            string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                             " -Nro:" + this.txtNumero.Text.ToString() +
                                             " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                             " -Cep:" + txtCep.Text.ToString() +
                                             " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                             " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                             " -Pais:\"" + txtPais.Text.ToString() + "\"";
                            if (cBLatim.Checked)
                                comando += " -LATIM:\"TRUE\"";
                            // Replies are appended back to back with no separator between
                            // repetitions.
                            msgretorno += ObjGeocode.MatchGeocode(comando);
                            // The coordinate fields are stepped even though this command does not
                            // carry them, so a later coordinate command starts from the moved
                            // point.
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ex.Message.ToString());
                    }
                    Cursor.Current = Cursors.Default;
                    // The result is shown after the loop even when an exception ended it early, so
                    // replies gathered before the failure stay visible.
                    txtGeo.Text = msgretorno;
                    // Lets the box repaint before the handler returns.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Same flow and validation as button1_Click, but it calls NMatchGeocode and adds
        /// -Qtde:"10" after the Pais token.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();

            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string msgretorno = "";

                    try
                    {
                        for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                        {
                            // Identical to the Match command apart from the trailing -Qtde:"10"
                            // token.
                            string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                             " -Nro:" + this.txtNumero.Text.ToString() +
                                             " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                             " -Cep:" + txtCep.Text.ToString() +
                                             " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                             " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                             " -Pais:\"" + txtPais.Text.ToString() + "\"" +
                                             " -Qtde:\"10\"";
                            if (cBLatim.Checked)
                                comando += " -LATIM:\"TRUE\"";
                            msgretorno += ObjGeocode.NMatchGeocode(comando);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ex.Message.ToString());
                    }
                    Cursor.Current = Cursors.Default;
                    txtGeo.Text = msgretorno;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Sets up the initial UI: hides the extra tabs and REGISTRY, locks the connection count,
        /// loads server settings from the app config and disables the command tabs until a connect
        /// succeeds.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Removing index 1 twice drops "Comandos 2" and then "Comandos 3", which has slid into
            // index 1. Only "Comandos 1" remains, so the Repetir and async buttons cannot be
            // reached from the UI.
            tabControl1.TabPages.RemoveAt(1);
            tabControl1.TabPages.RemoveAt(1);

            // The REGISTRY button is both disabled and hidden, so button10_Click cannot be
            // triggered by a click.
            button10.Enabled = false;
            button10.Visible = false;

            nUD_numConexoes.Enabled = false;

            // AppSettingsReader.GetValue throws InvalidOperationException when a key is missing or
            // cannot be converted, so strIpServidor, strPortaServidor and strTicket must all be
            // present in appSettings. The port is converted to decimal to match
            // NumericUpDown.Value, and assigning it also throws if it lies outside the control's
            // range.
            AppSettingsReader appConfig = new AppSettingsReader();
            textBox1.Text = (string)appConfig.GetValue("strIpServidor",typeof(string));
            nupPorta.Value = (decimal)appConfig.GetValue("strPortaServidor",typeof(decimal));
            txtTicket.Text = (string)appConfig.GetValue("strTicket",typeof(string));

            // Enabled again only by a successful connect in cmdConectar_Click, conectar or
            // button14_Click.
            this.tabControl1.Enabled = false;
        }

        /// <summary>
        /// Runs CepGeocode repeatedly with the CEP and number. A blank Cep and the literal texts
        /// "0" and "00000000" are rejected. Only the blank test trims, so " 0" passes. The command
        /// asks for three results with -Qtde:"3", and the coordinate fields are not stepped here.
        /// </summary>
        private void button1_Click_1(object sender, System.EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "" || this.txtCep.Text == "0" || this.txtCep.Text == "00000000")
            {
                MessageBox.Show("Informe o Cep");
                this.txtCep.Focus();
            }
            else
            {
                // An empty number defaults to "0" and is written back into the field.
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }
                Cursor.Current = Cursors.WaitCursor;

                string msgretorno = "";

                try
                {
                    for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                    {
                        string comando = " -Cep:"   + this.txtCep.Text.ToString() +
                                         " -Nro:"   + this.txtNumero.Text.ToString()+
                                         " -Qtde:\"3\"";
                        if (cBLatim.Checked)
                            comando += " -LATIM:\"TRUE\"";
                        msgretorno += ObjGeocode.CepGeocode(comando);
                    }
                }
                catch (System.Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(ex.Message.ToString());
                }
                Cursor.Current = Cursors.Default;
                txtGeo.Text = msgretorno;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Runs NMatchCity repeatedly with the city name and an unquoted -Qtde:10. The output box
        /// is set inside the try, so a failure leaves the previous output in place and shows only
        /// the error box.
        /// </summary>
        private void cmdCidadeAutoComplit_Click(object sender, System.EventArgs e)
        {
            if (this.txtCidade.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Cidade!");
                this.txtCidade.Focus();
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                string msgretorno = "";

                try
                {
                    for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                    {
                        string comando = " -Cidade:\"" + this.txtCidade.Text.ToString() + "\" -Qtde:10";
                        if (cBLatim.Checked)
                            comando += " -LATIM:\"TRUE\"";
                        msgretorno += ObjGeocode.NMatchCity(comando);
                    }
                    txtGeo.Text = msgretorno;
                }
                catch (System.Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(ex.Message.ToString());
                }
                Cursor.Current = Cursors.Default;

            }

        }

        /// <summary>
        /// Reverse-geocodes a run of points with a search radius through GeoCodeNewDist, stepping X
        /// and Y after each request. An empty radius becomes "0" and is written back to the field.
        /// </summary>
        private void cmdRevGeocoderDist_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            string scanalGeoMsg = "";

            if (txtRaio.Text.Trim() == "")
            {
                txtRaio.Text = "0";
            }
            try
            {
                int Numero_de_Requisicoes = Convert.ToInt32(nreqs.Value);
                for (int ind = 0; ind < Numero_de_Requisicoes; ind++)
                {
                    scanalGeoMsg += ObjGeocode.GeoCodeNewDist(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi),Convert.ToDouble(txtRaio.Text),cBLatim.Checked);
                    numX.Value = numX.Value + numPassoX.Value;
                    numY.Value = numY.Value + numPassoY.Value;
                }
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
            txtGeo.Text = scanalGeoMsg;
        }

        private void button1_Click_2(object sender, System.EventArgs e)
        {
            
        }
        /// <summary>
        /// Connect helper for the Repetir loops, with the same steps and button changes as
        /// cmdConectar_Click. Connection errors are written to txtGeo and rethrown, so the loop's
        /// outer catch logs them. A blank IP shows a prompt and returns normally, so callers go on
        /// to authenticate and send without a fresh connection.
        /// </summary>
        private void conectar()
        {
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("Informe o Ip do Servidor");
                textBox1.Focus();
                Cursor.Current = Cursors.Default;
            }
            else
            {
                try
                {
                    ObjGeocode.IP = textBox1.Text;
                    ObjGeocode.Porta = (int)nupPorta.Value;
                    ObjGeocode.Ticket = txtTicket.Text;
                    ObjGeocode.Conectar(int.Parse(nUD_numConexoes.Value.ToString()));

                    cmdConectar.Enabled = false;
                    btautent.Enabled = true;
                    cmdDesconectar.Enabled = true;
                    tabControl1.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
                catch (System.Exception ex)
                {
                    txtGeo.Text = ex.Message.ToString();
                    Cursor.Current = Cursors.Default;
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Disconnects the shared client, then enables Conectar, disables Autenticar and
        /// Desconectar and locks the tabs. The UI is changed only after Desconectar succeeds. On
        /// failure the message goes to txtGeo and the exception is rethrown to the caller.
        /// </summary>
        private void desconectar()
        {
            try
            {
                ObjGeocode.Desconectar();

                cmdDesconectar.Enabled = false;
                btautent.Enabled = false;
                cmdConectar.Enabled = true;
                tabControl1.Enabled = false;
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                txtGeo.Text = ex.Message.ToString();
                throw ex;
            }
        }
        /// <summary>
        /// Sends one Match request for the Repetir Match loop, using the same validation and
        /// defaults as button1_Click but without the -Pais token and without its own loop. It
        /// returns "" when validation fails. Exceptions from MatchGeocode are written to txtGeo and
        /// swallowed, so the caller receives an empty result and its own catch does not fire.
        /// </summary>
        private string matchGeoCoder()
        {
            string msgretorno = "";

            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
                return msgretorno;
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                    return msgretorno;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    
                    try
                    {
                        string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                         " -Nro:" + this.txtNumero.Text.ToString() +
                                         " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                         " -Cep:" + txtCep.Text.ToString() +
                                         " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                         " -Uf:\"" + txtUF.Text.ToString() + "\"";
                        if (cBLatim.Checked)
                            comando += " -LATIM:\"TRUE\"";
                        msgretorno += ObjGeocode.MatchGeocode(comando);
                        // button4_Click steps the fields again after this call, so each loop
                        // iteration moves two steps. For example, X at -46.5 with a step of 0.25
                        // is at -46.0 after one iteration.
                        numX.Value = numX.Value + numPassoX.Value;
                        numY.Value = numY.Value + numPassoY.Value;
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex.Message.ToString();
                    }
                    Cursor.Current = Cursors.Default;
                    return msgretorno;
                }
            }
        }
        /// <summary>
        /// Single N-match request for the Repetir NMatch loop. It has the same validation, defaults
        /// and error handling as matchGeoCoder but calls NMatchGeocode and appends a -Qtd:10 token
        /// after the Uf token.
        /// </summary>
        private string nmatchGeoCoder()
        {
            string msgretorno = "";

            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
                return msgretorno;
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                    return msgretorno;
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;

                    try
                    {
                        string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                         " -Nro:" + this.txtNumero.Text.ToString() +
                                         " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                         " -Cep:" + txtCep.Text.ToString() +
                                         " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                         " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                         "-Qtd:10";
                        if (cBLatim.Checked)
                            comando += " -LATIM:\"TRUE\"";
                        // As in matchGeoCoder, the fields are stepped here and again by the
                        // caller, giving two steps per iteration.
                        msgretorno += ObjGeocode.NMatchGeocode(comando);
                        numX.Value = numX.Value + numPassoX.Value;
                        numY.Value = numY.Value + numPassoY.Value;
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex.Message.ToString();
                    }
                    Cursor.Current = Cursors.Default;
                    return msgretorno;
                }
            }
        }
        /// <summary>
        /// Repeats one N-match cycle: connect, optionally authenticate, send, show and disconnect.
        /// The run lasts for the repetition count, or without end when the count is negative. Each
        /// run writes a start marker, one line per error and a footer with the iteration total to a
        /// log file.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            bool indeterminado = false;
            pararRepeticoes = false;            //flag usado para interromper o LOOP de repeticoes - pode ser acionado atraves de botoes e outros "triggers"
            int n_iteracoes = 0;
            
            
            #region escrita de logfile e marcador de início
            
            // The log is named after the process id in the working directory, for example
            // GeocoderWinTester_4242.log. Append is false and every Repetir handler uses the same
            // name, so each run overwrites the previous run's log from the same process.
            // Encoding.ASCII turns non-ASCII characters in messages into '?'.
            StreamWriter swlog = new StreamWriter("GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log" , false, Encoding.ASCII);
            swlog.WriteLine(DateTime.Now.ToString() + " --- Inicio de Repetir NMatch");
            swlog.Flush();

            #endregion

            int numIteracoesMacros = Convert.ToInt32(nreqs.Value);

            #region verificação de flag de loop indeterminado
            
            // A negative count switches to endless mode. The value 10 only gives the for condition
            // something to compare against, because n is held below it.
            if (numIteracoesMacros < 0)
            {
                indeterminado = true;
                numIteracoesMacros = 10;
            }
            #endregion

            #region loop para realizar a macro
            
            
            for (int n = 0;                  //de ZERO
                 n < numIteracoesMacros;     //até o número desejado de iterações
                 n++)                        //...aumentando de um em um

            {
                //se for indeterminado, o loop for fica sem sentido, então usa-se como loop uma instrução while
                if (!pararRepeticoes)   //enquanto não sinalizada a parada... 
                {
                    // Forcing n to 1 before the increment makes n equal 2 at the next test, which
                    // is always below 10. The loop then ends only through the stop flag or the
                    // failed-authentication return.
                    if (indeterminado)
                        n=1;
                    
                    // Counts iterations actually started; it feeds the "#n#" header and the footer
                    // total.
                    n_iteracoes ++;
                    
                    #region bloco que contém os comandos da macro que será repetida no loop
                    
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        
                        // Each iteration opens a new connection and closes it at the end, so
                        // connection setup is timed and tested on every cycle.
                        conectar();                 //tem que conectar...
                        if (checkBoxAutenticar.Checked)
                        {
                            string resp_autent = ObjGeocode.Autentica(txtTicket.Text, null);    //...e se precisar, autenticar
                            // Any reply that does not start with "OK" ends the whole run. The log
                            // is finished and closed here because the return skips the footer
                            // below.
                            if (!resp_autent.StartsWith("OK"))
                            {
                                Cursor.Current = Cursors.Default;
                                swlog.WriteLine(DateTime.Now.ToString() + " --- " + resp_autent);
                                swlog.Flush();
                                swlog.Close();
                                ObjGeocode.Desconectar();
                                MessageBox.Show(resp_autent);
                                return;    //se não houver sucesso na autenticação, interromper execução da macro, com loggin
                            }
                        }

                        string textoresultado = "";
                        
                        try
                        {
                            // The header looks like "#3#" on its own line followed by the reply.
                            // textoresultado starts empty each iteration, so the box shows only
                            // the latest cycle.
                            textoresultado += "#" + n_iteracoes + "#\r\n" + nmatchGeoCoder();
                            txtGeo.Text = textoresultado;
                            txtGeo.Refresh();
                            // Processes pending clicks, including Parar, and repaints. Other
                            // buttons can also be clicked and run their handlers inside this loop.
                            Application.DoEvents();
                            // Together with the step inside nmatchGeoCoder, X and Y advance two
                            // steps per iteration.
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                        catch (System.Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            textoresultado = ex.Message.ToString();
                            swlog.WriteLine(DateTime.Now.ToString() + " --- " + textoresultado);
                            swlog.Flush();
                        }
                        Cursor.Current = Cursors.Default;
                        ObjGeocode.Desconectar();
                    }
                    catch (System.Exception ex1)
                    {
                        // Handles failures in connect, authentication or the disconnect above. It
                        // disconnects again, shows and logs the message, and lets the loop go on
                        // to the next iteration.
                        ObjGeocode.Desconectar();
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex1.Message.ToString();
                        txtGeo.Refresh();

                        swlog.WriteLine(DateTime.Now.ToString() + " --- " + txtGeo.Text);
                        swlog.Flush();

                        Application.DoEvents();
                    }

                    #endregion
                } //ainda enquanto não sinalizada a parada 
                else
                    break;
                // Reset after every iteration, because DoEvents and the error paths can leave a
                // different cursor.
                Cursor.Current = Cursors.Default;
            }//loop for

            #endregion
            
            #region escrita de rodapé de cabeçalho no logfile
            
            // The footer is written only when the loop ends normally or through the stop flag.
            swlog.WriteLine(System.DateTime.Now.ToString() + " --- Total de iteracoes: " + n_iteracoes);

            swlog.WriteLine(DateTime.Now.ToString() + " --- Fim de Repetir NMatch");
            swlog.Flush();
            swlog.Close();
            
            #endregion

        }

        #region evento usado para parar iterações involuntárias
        
        private void button3_Click(object sender, EventArgs e)
        {
            // Only signals; the running loop reads the flag at its next iteration, so the current
            // cycle finishes first.
            pararRepeticoes = true;
        }

        #endregion


        /// <summary>
        /// Repetir Match: the same structure, logging, endless mode and stop flag as
        /// button2_Click_1, but each cycle calls matchGeoCoder.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            bool indeterminado = false;
            pararRepeticoes = false;            //flag usado para interromper o LOOP de repeticoes - pode ser acionado atraves de botoes e outros "triggers"
            int n_iteracoes = 0;


            #region escrita de logfile e marcador de início

            StreamWriter swlog = new StreamWriter("GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log", false, Encoding.ASCII);
            swlog.WriteLine(DateTime.Now.ToString() + " --- Inicio de Repetir Match");
            swlog.Flush();

            #endregion

            int numIteracoesMacros = Convert.ToInt32(nreqs.Value);

            #region verificação de flag de loop indeterminado

            if (numIteracoesMacros < 0)
            {
                indeterminado = true;
                numIteracoesMacros = 10;
            }
            #endregion

            #region loop para realizar a macro


            for (int n = 0;                  //de ZERO
                 n < numIteracoesMacros;     //até o número desejado de iterações
                 n++)                        //...aumentando de um em um
            {
                //se for indeterminado, o loop for fica sem sentido, então usa-se como loop uma instrução while
                if (!pararRepeticoes)   //enquanto não sinalizada a parada... 
                {
                    if (indeterminado)
                        n = 1;

                    n_iteracoes++;

                    #region bloco que contém os comandos da macro que será repetida no loop

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        conectar();                 //tem que conectar...

                        if (checkBoxAutenticar.Checked)
                        {
                            string resp_autent = ObjGeocode.Autentica(txtTicket.Text, null);    //...e se precisar, autenticar
                            if (!resp_autent.StartsWith("OK"))
                            {
                                Cursor.Current = Cursors.Default;
                                swlog.WriteLine(DateTime.Now.ToString() + " --- " + resp_autent);
                                swlog.Flush();
                                swlog.Close();
                                ObjGeocode.Desconectar();
                                MessageBox.Show(resp_autent);
                                return;    //se não houver sucesso na autenticação, interromper execução da macro, com loggin
                            }
                        }

                        string textoresultado = "";

                        try
                        {
                            // matchGeoCoder also steps X and Y, so each iteration moves the
                            // coordinates by two steps.
                            textoresultado += "#" + n_iteracoes + "#\r\n" + matchGeoCoder();
                            txtGeo.Text = textoresultado;
                            txtGeo.Refresh();
                            Application.DoEvents();
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                        catch (System.Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            textoresultado = ex.Message.ToString();
                            swlog.WriteLine(DateTime.Now.ToString() + " --- " + textoresultado);
                            swlog.Flush();
                        }
                        Cursor.Current = Cursors.Default;
                        ObjGeocode.Desconectar();
                    }
                    catch (System.Exception ex1)
                    {
                        ObjGeocode.Desconectar();
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex1.Message.ToString();
                        txtGeo.Refresh();

                        swlog.WriteLine(DateTime.Now.ToString() + " --- " + txtGeo.Text);
                        swlog.Flush();

                        Application.DoEvents();
                    }

                    #endregion
                } //ainda enquanto não sinalizada a parada 
                else
                    break;
                Cursor.Current = Cursors.Default;
            }//loop for

            #endregion

            #region escrita de rodapé de cabeçalho no logfile

            swlog.WriteLine(System.DateTime.Now.ToString() + " --- Total de iteracoes: " + n_iteracoes);

            swlog.WriteLine(DateTime.Now.ToString() + " --- Fim de Repetir Match");
            swlog.Flush();
            swlog.Close();

            #endregion

        }

        /// <summary>
        /// Sends the raw request line from cmdHTTP straight over TCP to the configured IP and port
        /// and returns the first chunk of the reply. The client object is not used, so this checks
        /// that the port answers independently of the geocoder protocol.
        /// </summary>
        private string testeHTTP()
        {
            StringBuilder txtmsg = new StringBuilder();
            string msgretorno;
            byte[] recvBuffer = new byte[1024];
            Cursor.Current = Cursors.WaitCursor;
            // A new TCP connection is opened on each call and closed before returning.
            TcpClient client = new TcpClient(textBox1.Text, int.Parse(nupPorta.Value.ToString()));
            txtmsg.Append(cmdHTTP.Text);
            // The line ends with two LF characters, not CRLF. The default text is therefore sent
            // as "HEAD / HTTP/1.0\n\n".
            txtmsg.Append("\n\n");
            
            // Encoded with code page 1252, so accented characters in the request become single
            // bytes.
            client.Client.Send(Encoding.GetEncoding(1252).GetBytes(txtmsg.ToString()));
            // One Receive of at most 1024 bytes. It returns whatever arrived first, so longer
            // replies are cut at that read. If the peer closes without sending, 0 bytes are read
            // and the result is an empty string. The bytes are decoded as ASCII.
            int bytesReceived = client.Client.Receive(recvBuffer, 1024, SocketFlags.None);
            msgretorno = Encoding.ASCII.GetString(recvBuffer, 0, bytesReceived);
            client.Close();
            return msgretorno;
        }

        /// <summary>
        /// Repetir HTTP: the same loop, logging and stop flag as the other Repetir handlers, but it
        /// neither connects nor authenticates the client. Each cycle only calls testeHTTP. X and Y
        /// are still stepped each iteration.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            bool indeterminado = false;
            pararRepeticoes = false;            //flag usado para interromper o LOOP de repeticoes - pode ser acionado atraves de botoes e outros "triggers"
            int n_iteracoes = 0;


            #region escrita de logfile e marcador de início

            StreamWriter swlog = new StreamWriter("GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log", false, Encoding.ASCII);
            swlog.WriteLine(DateTime.Now.ToString() + " --- Inicio de Repetir HTTP");
            swlog.Flush();

            #endregion

            int numIteracoesMacros = Convert.ToInt32(nreqs.Value);

            #region verificação de flag de loop indeterminado

            if (numIteracoesMacros < 0)
            {
                indeterminado = true;
                numIteracoesMacros = 10;
            }
            #endregion

            #region loop para realizar a macro


            for (int n = 0;                  //de ZERO
                 n < numIteracoesMacros;     //até o número desejado de iterações
                 n++)                        //...aumentando de um em um
            {
                //se for indeterminado, o loop for fica sem sentido, então usa-se como loop uma instrução while
                if (!pararRepeticoes)   //enquanto não sinalizada a parada... 
                {
                    if (indeterminado)
                        n = 1;

                    n_iteracoes++;

                    #region bloco que contém os comandos da macro que será repetida no loop

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        string textoresultado = "";

                        try
                        {
                            textoresultado += "#" + n_iteracoes + "#\r\n" + testeHTTP();
                            txtGeo.Text = textoresultado;
                            txtGeo.Refresh();
                            Application.DoEvents();
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                        catch (System.Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            textoresultado = ex.Message.ToString();
                            swlog.WriteLine(DateTime.Now.ToString() + " --- " + textoresultado);
                            swlog.Flush();
                        }
                        Cursor.Current = Cursors.Default;
                    }
                    catch (System.Exception ex1)
                    {
                        // ObjGeocode is disconnected here even though this loop never connects it.
                        ObjGeocode.Desconectar();
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex1.Message.ToString();
                        txtGeo.Refresh();

                        swlog.WriteLine(DateTime.Now.ToString() + " --- " + txtGeo.Text);
                        swlog.Flush();

                        Application.DoEvents();
                    }

                    #endregion
                } //ainda enquanto não sinalizada a parada 
                else
                    break;
                Cursor.Current = Cursors.Default;
            }//loop for

            #endregion

            #region escrita de rodapé de cabeçalho no logfile

            swlog.WriteLine(System.DateTime.Now.ToString() + " --- Total de iteracoes: " + n_iteracoes);

            swlog.WriteLine(DateTime.Now.ToString() + " --- Fim de Repetir HTTP");
            swlog.Flush();
            swlog.Close();

            #endregion

        }

        /// <summary>
        /// Repetir RevGeocoder: each cycle connects, optionally authenticates, sends one GeoCodeNew
        /// request for the current X and Y, steps once and wraps the coordinates inside a fixed box
        /// before showing the reply.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            bool indeterminado = false;
            pararRepeticoes = false;            //flag usado para interromper o LOOP de repeticoes - pode ser acionado atraves de botoes e outros "triggers"
            int n_iteracoes = 0;


            #region escrita de logfile e marcador de início

            StreamWriter swlog = new StreamWriter("GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log", false, Encoding.ASCII);
            swlog.WriteLine(DateTime.Now.ToString() + " --- Inicio de Repetir RevGeocoder");
            swlog.Flush();

            #endregion

            int numIteracoesMacros = Convert.ToInt32(nreqs.Value);

            #region verificação de flag de loop indeterminado

            if (numIteracoesMacros < 0)
            {
                indeterminado = true;
                numIteracoesMacros = 10;
            }
            #endregion

            #region loop para realizar a macro


            for (int n = 0;                  //de ZERO
                 n < numIteracoesMacros;     //até o número desejado de iterações
                 n++)                        //...aumentando de um em um
            {
                //se for indeterminado, o loop for fica sem sentido, então usa-se como loop uma instrução while
                if (!pararRepeticoes)   //enquanto não sinalizada a parada... 
                {
                    if (indeterminado)
                        n = 1;

                    n_iteracoes++;

                    #region bloco que contém os comandos da macro que será repetida no loop

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        conectar();                 //tem que conectar...

                        if (checkBoxAutenticar.Checked)
                        {
                            string resp_autent = ObjGeocode.Autentica(txtTicket.Text, null);    //...e se precisar, autenticar
                            if (!resp_autent.StartsWith("OK"))
                            {
                                Cursor.Current = Cursors.Default;
                                swlog.WriteLine(DateTime.Now.ToString() + " --- " + resp_autent);
                                swlog.Flush();
                                swlog.Close();
                                ObjGeocode.Desconectar();
                                MessageBox.Show(resp_autent);
                                return;    //se não houver sucesso na autenticação, interromper execução da macro, com loggin
                            }
                        }

                        string textoresultado = "";

                        try
                        {
                            // The request uses the point before stepping, so the first request is
                            // sent at whatever the fields hold, even outside the box.
                            textoresultado += "#" + n_iteracoes + "#\r\n" + ObjGeocode.GeoCodeNew(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi), cBLatim.Checked);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                            //se passou dos limites da area de teste, volta pro ponto de inicio
                            //isso é usado para forcar caminhos repetidos a cada loop, exercitando o cache do geocoder
                            if (numX.Value < -76)
                                numX.Value = -34;
                            // The four checks keep X within -76 to -34 and Y within -34 to 5 by
                            // jumping to the opposite edge. With Passo X 0.5, X at -34.2 becomes
                            // -33.7, fails the second test and restarts at -76. A negative step
                            // wraps the other way. The jump happens right after stepping, so a
                            // stepped point outside the box is never sent.
                            if (numX.Value > -34)
                                numX.Value = -76;
                            if (numY.Value < -34)
                                numY.Value = 5;
                            if (numY.Value > 5)
                                numY.Value = -34;

                            txtGeo.Text = textoresultado;
                            txtGeo.Refresh();
                            Application.DoEvents();
                        }
                        catch (System.Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            textoresultado = ex.Message.ToString();
                            swlog.WriteLine(DateTime.Now.ToString() + " --- " + textoresultado);
                            swlog.Flush();
                        }
                        Cursor.Current = Cursors.Default;
                        ObjGeocode.Desconectar();
                    }
                    catch (System.Exception ex1)
                    {
                        ObjGeocode.Desconectar();
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex1.Message.ToString();
                        txtGeo.Refresh();

                        swlog.WriteLine(DateTime.Now.ToString() + " --- " + txtGeo.Text);
                        swlog.Flush();

                        Application.DoEvents();
                    }

                    #endregion
                } //ainda enquanto não sinalizada a parada 
                else
                    break;
                Cursor.Current = Cursors.Default;
            }//loop for

            #endregion

            #region escrita de rodapé de cabeçalho no logfile

            swlog.WriteLine(System.DateTime.Now.ToString() + " --- Total de iteracoes: " + n_iteracoes);

            swlog.WriteLine(DateTime.Now.ToString() + " --- Fim de Repetir RevGeocoder");
            swlog.Flush();
            swlog.Close();

            #endregion
        }

        /// <summary>
        /// Repetir RevGeocoderDist: the same cycle as button6_Click, but with GeoCodeNewDist and
        /// the radius field, and a different reset rule for the coordinates.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            bool indeterminado = false;
            pararRepeticoes = false;            //flag usado para interromper o LOOP de repeticoes - pode ser acionado atraves de botoes e outros "triggers"
            int n_iteracoes = 0;


            #region escrita de logfile e marcador de início

            StreamWriter swlog = new StreamWriter("GeocoderWinTester_" + Process.GetCurrentProcess().Id + ".log", false, Encoding.ASCII);
            swlog.WriteLine(DateTime.Now.ToString() + " --- Inicio de Repetir RevGeocoderDist");
            swlog.Flush();

            #endregion

            int numIteracoesMacros = Convert.ToInt32(nreqs.Value);

            #region verificação de flag de loop indeterminado

            if (numIteracoesMacros < 0)
            {
                indeterminado = true;
                numIteracoesMacros = 10;
            }
            #endregion

            #region loop para realizar a macro


            for (int n = 0;                  //de ZERO
                 n < numIteracoesMacros;     //até o número desejado de iterações
                 n++)                        //...aumentando de um em um
            {
                //se for indeterminado, o loop for fica sem sentido, então usa-se como loop uma instrução while
                if (!pararRepeticoes)   //enquanto não sinalizada a parada... 
                {
                    if (indeterminado)
                        n = 1;

                    n_iteracoes++;

                    #region bloco que contém os comandos da macro que será repetida no loop

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        conectar();                 //tem que conectar...

                        if (checkBoxAutenticar.Checked)
                        {
                            string resp_autent = ObjGeocode.Autentica(txtTicket.Text, null);    //...e se precisar, autenticar
                            if (!resp_autent.StartsWith("OK"))
                            {
                                Cursor.Current = Cursors.Default;
                                swlog.WriteLine(DateTime.Now.ToString() + " --- " + resp_autent);
                                swlog.Flush();
                                swlog.Close();
                                ObjGeocode.Desconectar();
                                MessageBox.Show(resp_autent);
                                return;    //se não houver sucesso na autenticação, interromper execução da macro, com loggin
                            }
                        }

                        string textoresultado = "";

                        try
                        {
                            // The radius is parsed each cycle with the current culture. Invalid
                            // text throws inside the inner try, so the error is logged and the
                            // loop continues.
                            textoresultado += "#" + n_iteracoes + "#\r\n" + ObjGeocode.GeoCodeNewDist(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi), Convert.ToDouble(txtRaio.Text), cBLatim.Checked);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                            // There is only an upper bound. With Passo X 0.5, X at -36.2 becomes
                            // -35.7, exceeds -36, and both fields restart at X -50 and Y -26.
                            // Negative steps never trigger the reset.
                            if (numX.Value > -36 || numY.Value > -6 )
                            {
                                numX.Value = -50;
                                numY.Value = -26;               
                            }
                            txtGeo.Text = textoresultado;
                            txtGeo.Refresh();
                            Application.DoEvents();
                        }
                        catch (System.Exception ex)
                        {
                            Cursor.Current = Cursors.Default;
                            textoresultado = ex.Message.ToString();
                            swlog.WriteLine(DateTime.Now.ToString() + " --- " + textoresultado);
                            swlog.Flush();
                        }
                        Cursor.Current = Cursors.Default;
                        ObjGeocode.Desconectar();
                    }
                    catch (System.Exception ex1)
                    {
                        ObjGeocode.Desconectar();
                        Cursor.Current = Cursors.Default;
                        txtGeo.Text = ex1.Message.ToString();
                        txtGeo.Refresh();

                        swlog.WriteLine(DateTime.Now.ToString() + " --- " + txtGeo.Text);
                        swlog.Flush();

                        Application.DoEvents();
                    }

                    #endregion
                } //ainda enquanto não sinalizada a parada 
                else
                    break;
                Cursor.Current = Cursors.Default;
            }//loop for

            #endregion

            #region escrita de rodapé de cabeçalho no logfile

            swlog.WriteLine(System.DateTime.Now.ToString() + " --- Total de iteracoes: " + n_iteracoes);

            swlog.WriteLine(DateTime.Now.ToString() + " --- Fim de Repetir RevGeocoderDist");
            swlog.Flush();
            swlog.Close();

            #endregion
        }

        /// <summary>
        /// Worker body for a separate thread. It builds its own client with one connection to ip
        /// and porta, then sends GeoCodeNew for the current X and Y again and again with no delay
        /// and no exit condition. lock(this) lets only one thread running this method on the same
        /// form send at a time. Errors are written to Trace and the loop carries straight on.
        /// </summary>
        public void revGeocodeThread()
        {
            CGeocoderBLL.CGeocoderBLL theobjGeocode = new CGeocoderBLL.CGeocoderBLL();
            theobjGeocode.IP = this.ip;
            theobjGeocode.Porta = this.porta;
            theobjGeocode.Conectar(1);
            
            while (true)    // roda em loop enquanto a thread for existir
            {
                try
                {
                    try
                    {
                        lock (this)
                        {
                            theobjGeocode.GeoCodeNew(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi), false);  //chama o método que realiza a macro
                        }
                    }
                    catch (System.Exception ex2)
                    {
                        Trace.WriteLine(ex2.Message);    // permite avaliar se alguma exceção inesperada ocorreu
                    }
                }
                catch (System.Exception ex1)
                {
                    Trace.WriteLine(ex1.Message);
                    theobjGeocode.Desconectar();
                }
            }
        }

        /// <summary>
        /// Runs RevGeocodeXY for a run of points, stepping after each request. Each line is the
        /// counter right-aligned in six characters, as in "     1 : " followed by the reply.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            DateTime TInicial = DateTime.Now;
            Cursor.Current = Cursors.WaitCursor;
            
            
            string scanalGeoMsg = "";
            try
            {
                int Numero_de_Requisicoes = Convert.ToInt32(nreqs.Value);
                for (int ind = 0; ind < Numero_de_Requisicoes; ind++)
                {
                    scanalGeoMsg += (ind + 1).ToString().PadLeft(6) + " : " + ObjGeocode.RevGeocodeXY(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi), cBLatim.Checked) + "\r\n";
                    numX.Value = numX.Value + numPassoX.Value;
                    numY.Value = numY.Value + numPassoY.Value;
                }
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
            txtGeo.Text = scanalGeoMsg;

            TimeSpan TempoGasto = (DateTime.Now - TInicial);
            // This timing format pads only the milliseconds, so 2.045 seconds prints as
            // "0:0:2,045", unlike the fixed-width format in cmdEnviar_Click.
            txtGeo.Text += "\r\nTempo Gasto: " + TempoGasto.Hours + ":" + TempoGasto.Minutes + ":" + TempoGasto.Seconds + "," + TempoGasto.Milliseconds.ToString().PadLeft(3, '0');
        }


        /// <summary>
        /// Same validation, defaults and command text as button1_Click, including -Pais, but each
        /// repetition calls MatchGeocodeGen.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string msgretorno = "";

                    try
                    {
                        for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                        {
                            string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                             " -Nro:" + this.txtNumero.Text.ToString() +
                                             " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                             " -Cep:" + txtCep.Text.ToString() +
                                             " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                             " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                             " -Pais:\"" + txtPais.Text.ToString() + "\"";
                            if (cBLatim.Checked)
                                comando += " -LATIM:\"TRUE\"";
                            msgretorno += ObjGeocode.MatchGeocodeGen(comando);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ex.Message.ToString());
                    }
                    Cursor.Current = Cursors.Default;
                    txtGeo.Text = msgretorno;
                    Application.DoEvents();
                }
            }
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends the REGISTRY command through SendCmdNew. There is no try here, so a failure goes
        /// to the application's unhandled-exception handling. The button is hidden on load.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            StringBuilder comando = new StringBuilder();
            Cursor.Current = Cursors.WaitCursor;
            comando.Append("REGISTRY");
            // The command kind is passed as the enum value and also appears as text in the
            // builder.
            StringBuilder resposta = ObjGeocode.SendCmdNew(CGeocoderBLL.CGeocoderBLL.ComandosGeocoder.REGISTRY, comando);
            Cursor.Current = Cursors.Default;

            string msg = resposta.ToString();
            // Only an exact "OK" counts as success. A reply such as "OK" followed by a line break
            // differs, and it is shown as a message.
            if (msg.CompareTo("OK") != 0)
            {
                MessageBox.Show(msg);
            }
            else
            {
                MessageBox.Show("REGISTRY executado com sucesso!");
            }
        }

        private void button11_Click(object sender, EventArgs e)
        {

			// Opens the geometry dialog modally, passing this form, whose ObjGeocode property
			// exposes the connected client. The dialog is disposed after it closes.
			GeocoderWinTesterMulti.FGeometria formGeo = new GeocoderWinTesterMulti.FGeometria(this); 
			formGeo.ShowDialog();
			formGeo.Dispose();
       }

        /// <summary>
        /// Runs GeoCodeKM for a run of points, with the same output and timing format as
        /// button8_Click.
        /// </summary>
        private void bRevGeocoderKM_Click(object sender, EventArgs e)
        {
            DateTime TInicial = DateTime.Now;
            Cursor.Current = Cursors.WaitCursor;


            string scanalGeoMsg = "";
            try
            {
                int Numero_de_Requisicoes = Convert.ToInt32(nreqs.Value);
                for (int ind = 0; ind < Numero_de_Requisicoes; ind++)
                {
                    scanalGeoMsg += (ind + 1).ToString().PadLeft(6) + " : " + ObjGeocode.GeoCodeKM(Convert.ToDouble(numX.Value,nfi), Convert.ToDouble(numY.Value,nfi),cBLatim.Checked) + "\r\n";
                    numX.Value = numX.Value + numPassoX.Value;
                    numY.Value = numY.Value + numPassoY.Value;
                }
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
            txtGeo.Text = scanalGeoMsg;

            TimeSpan TempoGasto = (DateTime.Now - TInicial);
            txtGeo.Text += "\r\nTempo Gasto: " + TempoGasto.Hours + ":" + TempoGasto.Minutes + ":" + TempoGasto.Seconds + "," + TempoGasto.Milliseconds.ToString().PadLeft(3, '0');        }

        /// <summary>
        /// Same validation, defaults and command as button9_Click, but each repetition calls
        /// MatchGeocodeKM.
        /// </summary>
        private void bMatchGeocoderKM_Click(object sender, EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string msgretorno = "";

                    try
                    {
                        for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                        {
                            string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                             " -Nro:" + this.txtNumero.Text.ToString() +
                                             " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                             " -Cep:" + txtCep.Text.ToString() +
                                             " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                             " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                             " -Pais:\"" + txtPais.Text.ToString() + "\"";
                            if (cBLatim.Checked)
                                comando += " -LATIM:\"TRUE\"";
                            msgretorno += ObjGeocode.MatchGeocodeKM(comando);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ex.Message.ToString());
                    }
                    Cursor.Current = Cursors.Default;
                    txtGeo.Text = msgretorno;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Same validation, defaults and command, including -Qtde:"10", as button2_Click, but each
        /// repetition calls NMatchGeocodeKM.
        /// </summary>
        private void bNMatchGeocoderKM_Click(object sender, EventArgs e)
        {
            if (this.txtCep.Text.Trim() == "")
                this.txtCep.Text = "00000000";

            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe a Rua");
                this.txtRua.Focus();
            }
            else
            {
                if (this.txtNumero.Text.Trim() == "")
                {
                    this.txtNumero.Text = "0";
                }

                if (this.txtBairro.Text.Trim() == "")
                {
                    this.txtBairro.Text = " ";
                }

                if (this.txtCidade.Text.Trim() == "")
                {
                    MessageBox.Show("Informe a Cidade");
                    this.txtCidade.Focus();
                }
                else
                {
                    Cursor.Current = Cursors.WaitCursor;
                    string msgretorno = "";

                    try
                    {
                        for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                        {
                            string comando = " -Rua:\"" + txtRua.Text.ToString() + "\"" +
                                             " -Nro:" + this.txtNumero.Text.ToString() +
                                             " -Bairro:\" " + this.txtBairro.Text.ToString() + "\"" +
                                             " -Cep:" + txtCep.Text.ToString() +
                                             " -Cidade:\"" + txtCidade.Text.ToString() + "\"" +
                                             " -Uf:\"" + txtUF.Text.ToString() + "\"" +
                                             " -Pais:\"" + txtPais.Text.ToString() + "\"" +
                                             " -Qtde:\"10\"";
                            if (cBLatim.Checked)
                                comando += " -LATIM:\"TRUE\"";
                            msgretorno += ObjGeocode.NMatchGeocodeKM(comando);
                            numX.Value = numX.Value + numPassoX.Value;
                            numY.Value = numY.Value + numPassoY.Value;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show(ex.Message.ToString());
                    }
                    Cursor.Current = Cursors.Default;
                    txtGeo.Text = msgretorno;
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Sends a free-text address search. The whole address comes from the Rua field and is the
        /// only required input. Coordinates and radius are added only when their check boxes are
        /// set.
        /// </summary>
        private void bBUSCAENDERECO_Click(object sender, EventArgs e)
        {
            if (this.txtRua.Text.Trim() == "")
            {
                MessageBox.Show("Informe o endereço no campo Rua");
                this.txtRua.Focus();
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                string msgretorno = "";

                try
                {
                    for (int ind = 0; ind < Convert.ToInt32(nreqs.Value); ind++)
                    {
                        string comando = " -Endereco:\"" + txtRua.Text.ToString() + "\""+
                                         " -Qtde:\"10\"";
                        // The -Coord pair uses decimal.ToString() with the current culture, not
                        // nfi. In a culture with comma decimals the value looks like -46,5;-23,5.
                        // The semicolon separates X from Y.
                        if (cBUsaCoordenada.Checked)
                            comando += " -Coord:\"" + numX.Value.ToString() + ";" + numY.Value.ToString() + "\"";
                        // The radius text is sent as typed, without parsing.
                        if (cBUsaRaio.Checked)
                            comando += " -Raio:\"" + txtRaio.Text + "\"";
                        if (cBLatim.Checked)
                            comando += " -LATIM:\"TRUE\"";
                        msgretorno += ObjGeocode.BuscaEndereco(comando);
                        // X and Y are stepped after every request, so with "Usar Coordenadas" set
                        // each repetition searches around a new point.
                        numX.Value = numX.Value + numPassoX.Value;
                        numY.Value = numY.Value + numPassoY.Value;
                    }
                }
                catch (System.Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(ex.Message.ToString());
                }
                Cursor.Current = Cursors.Default;
                txtGeo.Text = msgretorno;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Fires one asynchronous RevGeocodeXY request per repetition without waiting for any of
        /// them. The completion callback writes each answer to RevGeocodeXY_Async.txt.
        /// </summary>
        private void button1_Click_3(object sender, EventArgs e)
        {
            // Opening with append false and closing at once empties the file, so only this run's
            // results end up in it.
            TextWriter tw = new StreamWriter("RevGeocodeXY_Async.txt", false);
            tw.Close();
            StringBuilder scanalGeoMsg = new StringBuilder();
            Cursor.Current = Cursors.WaitCursor;

            double initX = Convert.ToDouble(numX.Value,nfi);
            double initY = Convert.ToDouble(numY.Value,nfi);
            // The radius is read as an integer. "150" works, but "1.5" throws FormatException
            // before the try and before any request.
            int raio = Convert.ToInt32(txtRaio.Text, nfi);
            double sx = Convert.ToDouble(numPassoX.Value,nfi);
            double sy = Convert.ToDouble(numPassoY.Value,nfi);
            
            int max = Convert.ToInt32(nreqs.Value);
            DateTime TInicial = DateTime.Now;

            try
            {
                for (int ind = 0; ind < max; ind++)
                {
                    // Each call gets finalizado_RevGeocoderXY as its completion handler. Answers
                    // can arrive in any order, and each line carries the time it completed.
                    ObjGeocode.RevGeocodeXY_Async(initX, initY, raio, finalizado_RevGeocoderXY);
                    initX += sx;
                    initY += sy;
                }
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
            // The elapsed time measures only how long it took to issue the requests, not how long
            // they took to complete.
            TimeSpan TempoGasto = (DateTime.Now - TInicial);
            scanalGeoMsg.AppendFormat("Tempo Gasto para {0} RevGeocoder: ", nreqs.Value);
            scanalGeoMsg.AppendFormat("{0:D2}:{1:D2}:{2:D2}.{3:D3}", TempoGasto.Hours, TempoGasto.Minutes, TempoGasto.Seconds, TempoGasto.Milliseconds);
            scanalGeoMsg.Append("\r\n");
            // The fields are left at the point after the last request. For example, start -46.5,
            // step 0.25 and 4 requests leave -45.5. The double is converted back to decimal for
            // the control.
            numX.Value = new decimal(initX);
            numY.Value = new decimal(initY);
            txtGeo.Text = scanalGeoMsg.ToString();
        }

        private void button12_Click(object sender, EventArgs e)
        {
            double initX = Convert.ToDouble(numX.Value,nfi);
            double initY = Convert.ToDouble(numY.Value, nfi);
            // Sends a single asynchronous GeoCodeNew for the current point, with the flag argument
            // omitted. The fields are not stepped, and the answer is written to
            // GeoCodeNewAsync.txt by finalizado_RevGeocoder.
            ObjGeocode.GeoCodeNew_Async(initX, initY, finalizado_RevGeocoder);
        }
        //evento que captura o fim do geocode e grava o resultado em arquivo
        public void finalizado_RevGeocoder(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Error is tested before Result because RunWorkerCompletedEventArgs.Result throws when
            // Error is set or the operation was cancelled. Errors and cancellations appear as
            // message boxes here instead of being written to the file.
            if (e.Error != null)
            {
                MessageBox.Show("finalizado_RevGeocoder: " + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                MessageBox.Show("finalizado_RevGeocoder: Operacao cancelada!");
            }
            else
            {
                DateTime TF = DateTime.Now;
                // Prefixes the time of completion, for example "09:05:03.007 ". No line break is
                // added, so line breaks come only from the reply text.
                string textoResultado = String.Format(
                    "{0:D2}:{1:D2}:{2:D2}.{3:D3} ",
                    TF.Hour,
                    TF.Minute,
                    TF.Second,
                    TF.Millisecond);

                    textoResultado += (string)e.Result;

                // Appends to the file without taking mutexArquivo, unlike the XY and KM callbacks.
                TextWriter tw = new StreamWriter("GeoCodeNewAsync.txt",true);
                tw.Write(textoResultado);
                tw.Close();
            }
        }

        //evento que captura o fim do geocode e grava o resultado em arquivo
        public void finalizado_RevGeocoderXY(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Taken before anything else, so the stamp and the append happen in one serialized
            // step. It is released at the end.
            mutexArquivo.WaitOne();
            DateTime TF = DateTime.Now;
            string textoResultado = String.Format(
                "{0:D2}:{1:D2}:{2:D2}.{3:D3}",
                TF.Hour,
                TF.Minute,
                TF.Second,
                TF.Millisecond);

            // As in finalizado_RevGeocoder, Error and Cancelled are checked before Result is read.
            // Both are written to the file as "ERRO:" lines that end with a newline.
            if (e.Error != null)
            {
                textoResultado += " ERRO: " + e.Error.Message + Environment.NewLine;
            }
            else if (e.Cancelled)
            {
                textoResultado += " ERRO: Operacao cancelada!" + Environment.NewLine;
            }
            else
            {
                // An empty or whitespace-only reply is recorded as a connection-failure line. A
                // non-empty reply is written after a space exactly as received.
                if (((string)e.Result).Trim().Length > 0)
                {
                    textoResultado += " " + (string)e.Result;
                }
                else
                {
                    textoResultado += " ERRO: Falha na conexao com Geocoder!" + Environment.NewLine;
                }
            }
            // Opened in append mode and closed per callback, so the file holds one stamped line
            // per completed request. RevGeocodeXY_Async.txt is emptied only by button1_Click_3.
            TextWriter tw = new StreamWriter("RevGeocodeXY_Async.txt", true);
            tw.Write(textoResultado);
            tw.Close();

            // Released on the thread that called WaitOne, as a Mutex requires.
            mutexArquivo.ReleaseMutex();
        }

        //evento que captura o fim do geocode e grava o resultado em arquivo
        public void finalizado_RevGeocoderKM(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Same logic as finalizado_RevGeocoderXY but writes to RevGeocodeKM_Async.txt, sharing
            // the same mutex.
            mutexArquivo.WaitOne();
            DateTime TF = DateTime.Now;
            string textoResultado = String.Format(
                "{0:D2}:{1:D2}:{2:D2}.{3:D3}",
                TF.Hour,
                TF.Minute,
                TF.Second,
                TF.Millisecond);

            if (e.Error != null)
            {
                textoResultado += " ERRO: " + e.Error.Message + Environment.NewLine;
            }
            else if (e.Cancelled)
            {
                textoResultado += " ERRO: Operacao cancelada!" + Environment.NewLine;
            }
            else
            {
                if (((string)e.Result).Trim().Length > 0)
                {
                    textoResultado += " " + (string)e.Result;
                }
                else
                {
                    textoResultado += " ERRO: Falha na conexao com Geocoder!" + Environment.NewLine;
                }
            }
            TextWriter tw = new StreamWriter("RevGeocodeKM_Async.txt", true);
            tw.Write(textoResultado);
            tw.Close();

            mutexArquivo.ReleaseMutex();
        }
        /// <summary>
        /// KM counterpart of button1_Click_3: it empties RevGeocodeKM_Async.txt and fires one
        /// RevGeocodeKM_Async per repetition without a radius. It times only the dispatch and
        /// leaves the fields at the next point.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {

            TextWriter tw = new StreamWriter("RevGeocodeKM_Async.txt", false);
            tw.Close();
            StringBuilder scanalGeoMsg = new StringBuilder();
            Cursor.Current = Cursors.WaitCursor;

            double initX = Convert.ToDouble(numX.Value, nfi);
            double initY = Convert.ToDouble(numY.Value, nfi);
            double sx = Convert.ToDouble(numPassoX.Value, nfi);
            double sy = Convert.ToDouble(numPassoY.Value, nfi);

            int max = Convert.ToInt32(nreqs.Value);
            DateTime TInicial = DateTime.Now;

            try
            {
                for (int ind = 0; ind < max; ind++)
                {
                    // Completion order is not guaranteed. finalizado_RevGeocoderKM stamps each
                    // line with its completion time and appends it under the shared mutex.
                    ObjGeocode.RevGeocodeKM_Async(initX, initY, finalizado_RevGeocoderKM);
                    initX += sx;
                    initY += sy;
                }
            }
            catch (System.Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message.ToString());
            }
            Cursor.Current = Cursors.Default;
            TimeSpan TempoGasto = (DateTime.Now - TInicial);
            scanalGeoMsg.AppendFormat("Tempo Gasto para {0} RevGeocoder: ", nreqs.Value);
            scanalGeoMsg.AppendFormat("{0:D2}:{1:D2}:{2:D2}.{3:D3}", TempoGasto.Hours, TempoGasto.Minutes, TempoGasto.Seconds, TempoGasto.Milliseconds);
            scanalGeoMsg.Append("\r\n");
            numX.Value = new decimal(initX);
            numY.Value = new decimal(initY);
            txtGeo.Text = scanalGeoMsg.ToString();

        }

        /// <summary>
        /// Connects like cmdConectar_Click but also sets ClientIP on the client before Conectar.
        /// Like the other properties, it is set before the connection is opened.
        /// </summary>
        private void button14_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("Informe o Ip do Servidor");
                textBox1.Focus();
                Cursor.Current = Cursors.Default;
            }
            else
            {
                try
                {
                    ObjGeocode.IP = textBox1.Text;
                    ObjGeocode.Porta = (int)nupPorta.Value;
                    ObjGeocode.Ticket = txtTicket.Text;
                    // Assigned before Conectar together with IP, port and ticket, so it is already
                    // set when the connection opens.
                    ObjGeocode.ClientIP = "123.123.123.123";
                    ObjGeocode.Conectar(int.Parse(nUD_numConexoes.Value.ToString()));

                    cmdConectar.Enabled = false;
                    cmdDesconectar.Enabled = true;
                    btautent.Enabled = true;
                    tabControl1.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                    Cursor.Current = Cursors.Default;
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void button15_Click(object sender, EventArgs e)
        {

        }

    }
}
