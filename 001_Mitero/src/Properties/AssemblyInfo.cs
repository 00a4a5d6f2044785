using System.Windows;

// Themes: no theme-specific resource dictionaries; generic resources come from App.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// log4net reads its configuration from the <log4net> section of App.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
