// The title, product and version come from FA1010Updater.csproj.
[assembly: log4net.Config.XmlConfigurator(ConfigFile = "log4net.config", Watch = true)]
