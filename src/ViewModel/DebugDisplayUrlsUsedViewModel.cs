namespace TurboTax.ViewModel
{
    using Intuit.Ctg.Map;
    using Intuit.Ctg.Map.Security;
    using Intuit.Ctg.Map.Base.Config;
    using Intuit.Ctg.Map.ViewModel;
    using Intuit.Ctg.Wte.Kernel.Config;
    using System.Collections.ObjectModel;
    using System.Xml;

    /// <summary>
    ///  Basic URL object
    /// </summary>
    public class URLDataItem
    {
        /// <summary>
        /// Basic Constructor for URL
        /// </summary>
        public URLDataItem() 
        { 
        }

        /// <summary>
        /// Dictionary Key for URL
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Web Site URL string
        /// </summary>
        public string URL { get; set; }
    }

    /// <summary>
    /// ViewModel for showing all of the Urls that are used
    /// </summary>
    class DebugDisplayUrlsUsedViewModel : ViewModelBase
    {
        private ObservableCollection<URLDataItem> urlItems = new ObservableCollection<URLDataItem>();

        /// <summary>
        /// Default Constructor for Debug Display Url's Ued viewmodel
        /// </summary>
        public DebugDisplayUrlsUsedViewModel()
        {
            if (IsInDesignMode)
            {
                LoadDesignDate();
            }
            else
            {
                LoadRunTimeData();
            }
        }

        /// <summary>
        /// Colliction of URL items in the turbotax "bundle"
        /// </summary>
        public ObservableCollection<URLDataItem> URLItems
        {
            get
            {
                return this.urlItems;
            }

            set
            {
                this.urlItems = value;
                OnPropertyChanged("URLItems");
            }
        }

        private void LoadDesignDate()
        {
            ObservableCollection<URLDataItem> itemData = new ObservableCollection<URLDataItem>();

            URLDataItem item = new URLDataItem();
            item.Key = "Desktop";
            item.URL = "www.taxapp.example/desktop/index.htm";
            itemData.Add(item);

            item = new URLDataItem();
            item.Key = "Online";
            item.URL = "www.taxapp.example/online/index.htm";
            itemData.Add(item);

            URLItems = itemData;
        }

        private void LoadRunTimeData()
        {
            // get list of keys from Url.config, then get corresponding URL from the product URL configuration
            IBaseConfiguration urlConfiguration = ConfigManager.GetConfiguration(ConfigConst.ProductUrlConfiguration);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(PathFinder.CombineWithAbsolutePathOfCallingAssembly("Url.Config"));
            if (Encoder.IsEncrypted(xmlDoc))
            {
                Decoder decoder = new Decoder(Encoder.DefaultKey);
                xmlDoc = decoder.DecryptToXmlDocument(xmlDoc);
            }

            const string XML_PATH_TO_URL_ROOT = "/Root/ProductUrl/entry";
            XmlNodeList nodeList = xmlDoc.SelectNodes(XML_PATH_TO_URL_ROOT);

            if (nodeList == null)
            {
                return;
            }

            ObservableCollection<URLDataItem> itemData = new ObservableCollection<URLDataItem>();
            foreach (XmlNode node in nodeList)
            {
                URLDataItem item = new URLDataItem();

                XmlAttribute keyAttribute = node.Attributes["key"];
                if (keyAttribute != null)
                {
                    item.Key = keyAttribute.Value;
                    item.URL = urlConfiguration.GetString(item.Key);
                    itemData.Add(item);
                }
            }

            URLItems = itemData;
        }
    }
}
