// Stand-in for the NetLicenses licence library: the licences and installed products are kept in one
// XML store file, with a catalogue of two products. The licensing authority can't be reached, so
// activate always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace NetLicenses
{
    public enum Package { NOT_USED, APP, SAM, BVM, LUNG, FDN, VIDEO, REPORT }

    public enum PayloadMacro { MISSING_LICBITS, CRUISE_CONTROL, ESSENTIALS, ADVANCED, DEBRIEF }

    public class LicenseInfo
    {
        public string key;
        public string programCode;
        public PayloadMacro payloadMacro;
        public Package packageId;
        public bool activated;
        public bool deleted;
        /// <summary>The machine's current and legacy IDs, recorded at activation.</summary>
        public long machineId, legacyMachineId;
        /// <summary>None for a licence without end date.</summary>
        public DateTime? endDate;
        [XmlIgnore] public bool validMachine, validLegacyMachine;
        [XmlIgnore] public int daysRemaining, year, month, day;
    }

    /// <summary>An installed product, with its version as the store records it.</summary>
    public class LicensedInstallationInformation
    {
        public string Product;
        public string version;
        public string firstVersionWithSimStoreBasedHardwareId;
        public string UseAlternativeSimboxDevice = "";

        public Version FirstVersionWithSimStoreBasedHardwareId => new Version(firstVersionWithSimStoreBasedHardwareId);
    }

    public class Licenses
    {
        public class Store
        {
            public List<LicenseInfo> licenses = new List<LicenseInfo>();
            public List<LicensedInstallationInformation> installations = new List<LicensedInstallationInformation>();
        }

        static readonly XmlSerializer serializer = new XmlSerializer(typeof(Store));

        static readonly Dictionary<string, string> productNames = new Dictionary<string, string>
        {
            ["SIMSUITE"] = "Simulation Suite",
            ["DEBRIEF"] = "Debrief Viewer",
        };

        static readonly Dictionary<string, Dictionary<PayloadMacro, Package[]>> catalogue = new Dictionary<string, Dictionary<PayloadMacro, Package[]>>
        {
            ["SIMSUITE"] = new Dictionary<PayloadMacro, Package[]>
            {
                [PayloadMacro.MISSING_LICBITS] = new[] { Package.NOT_USED },
                [PayloadMacro.CRUISE_CONTROL] = new[] { Package.APP },
                [PayloadMacro.ESSENTIALS] = new[] { Package.APP, Package.SAM, Package.BVM },
                [PayloadMacro.ADVANCED] = new[] { Package.SAM, Package.LUNG, Package.FDN },
            },
            ["DEBRIEF"] = new Dictionary<PayloadMacro, Package[]>
            {
                [PayloadMacro.DEBRIEF] = new[] { Package.VIDEO, Package.REPORT },
            },
        };

        static readonly Dictionary<Package, string> packageNames = new Dictionary<Package, string>
        {
            [Package.NOT_USED] = "Not used",
            [Package.APP] = "Patient simulator app",
            [Package.SAM] = "Adult skills manikin",
            [Package.BVM] = "Ventilation trainer",
            [Package.LUNG] = "Lung module",
            [Package.FDN] = "Foundation manikin",
            [Package.VIDEO] = "Video debrief",
            [Package.REPORT] = "Session report",
        };

        readonly string fileName;
        Store data = new Store();

        public Licenses(string fileName)
        {
            this.fileName = fileName;
        }

        public List<LicensedInstallationInformation> LicensedInstallationInformationList => data.installations;

        public void load()
        {
            if (!File.Exists(fileName))
                data = new Store();
            else
                using (var stream = File.OpenRead(fileName))
                    data = (Store)serializer.Deserialize(stream);
        }

        public bool store()
        {
            try
            {
                using (var stream = File.Create(fileName))
                    serializer.Serialize(stream, data);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return false;
            }
        }

        static long hash(string text)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToUInt32(md5.ComputeHash(Encoding.UTF8.GetBytes(text)), 0) % 90000000 + 10000000;
        }

        public long getMachineId() => hash(Environment.MachineName + "/" + Environment.ProcessorCount);

        long getLegacyMachineId() => hash(Environment.MachineName);

        /// <summary>The code that the activation page takes for this key on this machine.</summary>
        public string getActivationCode(string key) => "1-" + hash(key.Trim().ToUpperInvariant()) + "-" + getMachineId();

        /// <summary>Refuses every code: the licensing authority can't be reached.</summary>
        public bool activate(string code, string method) => false;

        public List<LicenseInfo> allPackages()
        {
            foreach (var li in data.licenses)
            {
                li.validMachine = li.machineId == getMachineId();
                li.validLegacyMachine = li.legacyMachineId == getLegacyMachineId();
                li.daysRemaining = li.endDate == null ? int.MaxValue : (int)(li.endDate.Value.Date - DateTime.Today).TotalDays;
                var end = li.endDate.GetValueOrDefault();
                li.year = end.Year;
                li.month = end.Month;
                li.day = end.Day;
            }
            return data.licenses;
        }

        public Package[] acquirablePackages() =>
            allPackages().Where(li => li.activated && !li.deleted && li.validMachine && li.validLegacyMachine && li.daysRemaining >= 0)
                .Select(li => li.packageId).Distinct().ToArray();

        public void deleteKey(string key)
        {
            foreach (var li in data.licenses.Where(li => li.key == key))
                li.deleted = true;
        }

        IEnumerable<LicenseInfo> missingPackages() =>
            from li in data.licenses.Where(li => li.activated && !li.deleted).GroupBy(li => li.key + "/" + li.payloadMacro).Select(entries => entries.First()).ToList()
            from package in getPackagesInPayload(getProductFromInfo(li.programCode, li.payloadMacro), li.payloadMacro)
            where !data.licenses.Any(other => other.key == li.key && other.payloadMacro == li.payloadMacro && other.packageId == package)
            select new LicenseInfo { key = li.key, programCode = li.programCode, payloadMacro = li.payloadMacro, packageId = package, activated = true, machineId = li.machineId, legacyMachineId = li.legacyMachineId, endDate = li.endDate };

        public bool needNewPackagesMerge() => missingPackages().Any();

        public void newPackagesMerge() => data.licenses.AddRange(missingPackages().ToList());

        public Version GetLicensedAppVersion(LicensedInstallationInformation info) => Version.TryParse(info.version, out var version) ? version : null;

        public List<PayloadMacro> getPayloadsInProduct(string product) => catalogue[product].Keys.ToList();

        public Package[] getPackagesInPayload(string product, PayloadMacro payload) => catalogue[product][payload];

        public string getProductFromInfo(string programCode, PayloadMacro payload) =>
            catalogue.ContainsKey(programCode) ? programCode : catalogue.First(product => product.Value.ContainsKey(payload)).Key;

        public string productToString(string product) => productNames[product];

        public string packageToString(Package package) => packageNames[package];

        public string packageToString(PayloadMacro payload, Package package) => packageToString(package) + " (" + payload.ToString().ToLowerInvariant() + ")";
    }
}
