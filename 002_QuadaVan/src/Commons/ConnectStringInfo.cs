using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace QuadaVan.Commons
{
    /// <summary>
    /// Database connection settings, as edited in the connection window and saved in the
    /// application settings (ToString / Parse). Name is the server host; a local connection
    /// always uses localhost, whatever label Name holds. Instance is kept and saved but has no
    /// meaning for MySQL.
    /// </summary>
    public class ConnectStringInfo : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Timeout in seconds of the check and script commands
        /// </summary>
        public const int CheckTimeOut = 30;

        /// <summary>
        /// EntityClient connection string; {0} is the MySQL connection string
        /// </summary>
        public const string EntityConnectionStringFormat = "metadata=res://*/miteroModel.csdl|res://*/miteroModel.ssdl|res://*/miteroModel.msl;provider=QuadaVan.MySqlEf;provider connection string=\"{0}\"";

        private const string LOCAL_HOST = "localhost";

        private string _name;
        private string _instance;
        private string _port;
        private string _database;
        private string _login;
        private string _password;
        private bool _localServer;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Server host (remote connection) or label of the connection
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value); }
        }

        public string Instance
        {
            get { return _instance; }
            set { SetField(ref _instance, value); }
        }

        public string Port
        {
            get { return _port; }
            set { SetField(ref _port, value); }
        }

        public string Database
        {
            get { return _database; }
            set { SetField(ref _database, value); }
        }

        public string Login
        {
            get { return _login; }
            set { SetField(ref _login, value); }
        }

        public string Password
        {
            get { return _password; }
            set { SetField(ref _password, value); }
        }

        /// <summary>
        /// True for a server on this computer
        /// </summary>
        public bool LocalServer
        {
            get { return _localServer; }
            set { SetField(ref _localServer, value); }
        }

        /// <summary>
        /// Set by every change of a field; cleared by the caller
        /// </summary>
        public bool IsModified { get; set; }

        /// <summary>
        /// MySQL connection string
        /// </summary>
        public string ConnectString
        {
            get
            {
                var builder = new MySqlConnectionStringBuilder();
                builder.Server = LocalServer ? LOCAL_HOST : Name;
                uint port;
                if (uint.TryParse(Port, out port))
                {
                    builder.Port = port;
                }
                builder.Database = Database;
                builder.UserID = Login;
                builder.Password = Password ?? "";
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// Empty when the info is complete, else the list of what is missing, one a line
        /// </summary>
        public string Error
        {
            get
            {
                var errors = new List<string>();
                if (!LocalServer && string.IsNullOrWhiteSpace(Name))
                {
                    errors.Add("Le nom du serveur est obligatoire.");
                }
                if (!string.IsNullOrWhiteSpace(Port) && !uint.TryParse(Port, out _))
                {
                    errors.Add("Le port de connexion doit être un nombre.");
                }
                if (string.IsNullOrWhiteSpace(Database))
                {
                    errors.Add("La base de données est obligatoire.");
                }
                if (string.IsNullOrWhiteSpace(Login))
                {
                    errors.Add("L'identifiant est obligatoire.");
                }
                return string.Join(Environment.NewLine, errors);
            }
        }

        public bool IsCorrectlyFilled
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        /// <summary>
        /// Settings of a server on this computer
        /// </summary>
        public static ConnectStringInfo GetLocalDefaultConnectStringInfo()
        {
            return new ConnectStringInfo
            {
                Name = LOCAL_HOST,
                Port = "3306",
                Database = "mitero",
                Login = "mitero",
                Password = "mitero",
                LocalServer = true
            };
        }

        /// <summary>
        /// Saved form: keyword=value pairs, read back by Parse
        /// </summary>
        public override string ToString()
        {
            var builder = new DbConnectionStringBuilder();
            builder["Name"] = Name ?? "";
            builder["Instance"] = Instance ?? "";
            builder["Port"] = Port ?? "";
            builder["Database"] = Database ?? "";
            builder["Login"] = Login ?? "";
            builder["Password"] = Password ?? "";
            builder["LocalServer"] = LocalServer.ToString();
            return builder.ConnectionString;
        }

        /// <summary>
        /// Reads the form written by ToString. A null or empty text gives an empty info.
        /// </summary>
        public static ConnectStringInfo Parse(string value)
        {
            var info = new ConnectStringInfo();
            if (!string.IsNullOrWhiteSpace(value))
            {
                var builder = new DbConnectionStringBuilder();
                builder.ConnectionString = value;
                info.Name = GetValue(builder, "Name");
                info.Instance = GetValue(builder, "Instance");
                info.Port = GetValue(builder, "Port");
                info.Database = GetValue(builder, "Database");
                info.Login = GetValue(builder, "Login");
                info.Password = GetValue(builder, "Password");
                bool localServer;
                info.LocalServer = bool.TryParse(GetValue(builder, "LocalServer"), out localServer) && localServer;
            }
            info.IsModified = false;
            return info;
        }

        /// <summary>
        /// Copy of the fields, without the subscribers of PropertyChanged
        /// </summary>
        public object Clone()
        {
            return new ConnectStringInfo
            {
                Name = Name,
                Instance = Instance,
                Port = Port,
                Database = Database,
                Login = Login,
                Password = Password,
                LocalServer = LocalServer,
                IsModified = IsModified
            };
        }

        private static string GetValue(DbConnectionStringBuilder builder, string key)
        {
            object value;
            if (builder.TryGetValue(key, out value) && value != null)
            {
                string text = value.ToString();
                return text.Length == 0 ? null : text;
            }
            return null;
        }

        private void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                IsModified = true;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
