using System;
using System.ServiceProcess;
using System.Windows.Forms;
using StartStopSQLService.Properties;

namespace StartStopSQLService
{
    // The main form: shows the state of the database's SQL Server service and starts or stops it.
    public partial class Form1 : Form
    {
        // The SQL Server instance of the CRM database, (local)\ACT7.
        const string DatabaseService = "MSSQL$ACT7";
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        public Form1()
        {
            InitializeComponent();
            Text = GetText("Title");
            serviceLabel.Text = GetText("Service");
            startButton.Text = GetText("Start");
            stopButton.Text = GetText("Stop");
            serviceName.Text = DatabaseService;
        }

        static string GetText(string name)
        {
            return Resources.ResourceManager.GetString(name, Resources.GetCulture());
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            Control(service => { });
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            Control(service =>
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, Wait);
            });
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            Control(service =>
            {
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, Wait);
            });
        }

        // Runs the action on the service and shows its state, or the error.
        void Control(Action<ServiceController> action)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                using (ServiceController service = new ServiceController(serviceName.Text))
                {
                    action(service);
                    service.Refresh();
                    statusLabel.Text = service.Status.ToString();
                    startButton.Enabled = service.Status == ServiceControllerStatus.Stopped;
                    stopButton.Enabled = service.Status == ServiceControllerStatus.Running;
                }
            }
            catch (Exception ex)
            {
                statusLabel.Text = ex.Message;
                startButton.Enabled = stopButton.Enabled = true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
