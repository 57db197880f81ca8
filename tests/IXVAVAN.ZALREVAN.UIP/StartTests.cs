// Tests of the plug-in's start as FDIUIControl.Initialize runs it, on the files the plug-in ships
// (copied beside the built plug-in assembly) and the stand-in FDI host.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Fdi.DeviceAccess;
using Fdi.StandIn;
using IXVAVAN.ZALREVAN.UIP;
using SOLRELIO.Client;
using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Network;
using SOLRELIO.FDI;
using SOLRELIO.Util;
using Xunit;
using ZALREVAN.Tests.FDI;

namespace ZALREVAN.Tests.UIP
{
    public class StartTests
    {
        private static readonly Assembly s_Package = typeof(ApplicationViewModel).Assembly;
        /// <summary>
        /// CodeBase is a URI, so it is turned into a local path to find the folder of the built
        /// assembly, where the shipped files are copied.
        /// </summary>
        private static readonly string s_PackageFolder = Path.GetDirectoryName(new Uri(s_Package.CodeBase).LocalPath);

        [Fact]
        public void StartBuildsTheDeviceFromTheShippedFiles()
        {
            StandInDeviceAccess deviceAccess = new StandInDeviceAccess();
            deviceAccess.SetValue("Tag", "PV-101");
            deviceAccess.SetValue("DeviceOptions", 0x0C);
            // The package information as FDIUIControl.Initialize reads it from the assembly.
            string[] fullName = s_Package.FullName.Split(',');
            AssemblyPackageInformation package = new AssemblyPackageInformation(fullName[0], fullName[1].Split('=')[1],
                fullName[3].Split('=')[1], s_PackageFolder);
            FDIDeviceIdentity identity = new FDIDeviceIdentity() { DeviceTypeCode = -1, VendorCode = -1, DeviceType = "HART", SoftwareRevision = -1 };

            using (ApplicationViewModel application = new ApplicationViewModel(deviceAccess, null, identity, package, 1033))
            {
                application.Container.RegisterInstanceWithLifetimeManager<IFDIApplication>(application);
                application.Container.RegisterInstanceWithLifetimeManager<IDeviceAccess>(deviceAccess);
                application.LoadResourceFile();
                application.Channel = new PollingChannelMaster(deviceAccess);

                // DeviceDefinition is read only after the data source has initialized.
                Assert.True(application.InitializeDataSource());
                // BuildDevice's steps on the base of the registry's FDIDevice, whose message window
                // field and the WPF control factory Mono can't load; then ReadFeatures' step.
                DeviceDefinition definition = application.DeviceDefinition;
                // Registering the definition and mapping IDevice to ClientFDADevice lets the
                // container construct the device. The cast gives back the concrete type so its
                // configuration paths can be set.
                application.Container.RegisterInstance<DeviceDefinition>(definition);
                application.Container.RegisterType(typeof(IDevice), typeof(ClientFDADevice));
                ClientFDADevice device = (ClientFDADevice)application.Container.Resolve<IDevice>();
                // The definition's configuration paths are relative to the package;
                // GetFileAbsoultePath makes them absolute. Both paths are set before Initialize
                // reads them.
                device.DeviceConfigurationPath = application.Package.GetFileAbsoultePath(definition.UIDeviceDefinition.ConfigurationPath);
                device.FDADeviceConfigurationPath = application.Package.GetFileAbsoultePath(definition.ClientDeviceDefinition.ConfigurationPath);
                device.Initialize();
                // Features are read after Initialize, as the comment above describes for
                // ReadFeatures.
                device.InitializeFeatures();
                // Set so that the checks below reach the device through the application.
                application.Device = device;

                Assert.True(device.IsFeatureEnabled("IsSelectUniversalInputEnabled"));

                DPIPackage dpiPackage = (DPIPackage)application.Package;
                Assert.NotNull(dpiPackage.GetFileStream("ControlDictionary.xaml"));
                Assert.StartsWith("SOLRELIO.FDI, ", dpiPackage.GetAssemblyFullName("SOLRELIO.FDI"));
                // Expects the text from the loaded resource file, not the key itself.
                Assert.Equal("Valve Health Wizard", application.Device.ResourceProvider.GetString("res_ValveHealthWizard"));
                Assert.NotNull(application.Device.GetVariableDefinition("SupplyPressure"));
                Assert.NotNull(application.Device.GetEnumeration("PressureUnit_Enumeration"));
                Assert.NotNull(application.Device.DeviceConfiguration.GetWidgetDefinition("ManualTestExecutionModeMethod"));
            }
        }

        [Fact]
        public void PackageAssemblyLoadsOnlyWithItsOwnPublicKeyToken()
        {
            // The package information as FDIUIControl.Initialize reads it from the assembly.
            string[] fullName = s_Package.FullName.Split(',');
            // Only the public key token differs from right; name, version and folder are the same.
            // So a null stream from wrong shows that the token alone decides whether the assembly
            // loads.
            DPIPackage wrong = new DPIPackage(new AssemblyPackageInformation(fullName[0], fullName[1].Split('=')[1],
                "0123456789abcdef", s_PackageFolder));
            DPIPackage right = new DPIPackage(new AssemblyPackageInformation(fullName[0], fullName[1].Split('=')[1],
                fullName[3].Split('=')[1], s_PackageFolder));

            Assert.Null(wrong.GetFileStream("Settings.xml"));
            Assert.NotNull(right.GetFileStream("Settings.xml"));
        }

        [Fact]
        public void EveryTypeTheShippedConfigurationNamesLoads()
        {
            string repositories = Path.Combine(s_PackageFolder, "Repositories");
            // Takes every attribute named type in every repository XML file. Only values
            // containing a comma, which are assembly-qualified names, are kept, and duplicates are
            // dropped so each type is loaded once.
            string[] typeNames = Directory.GetFiles(repositories, "*.xml")
                .SelectMany(F => XDocument.Load(F).Descendants().Attributes("type"))
                .Select(A => A.Value).Where(V => V.Contains(",")).Distinct().ToArray();

            Assert.NotEmpty(typeNames);
            // The message names the type that did not load.
            Assert.All(typeNames, N => Assert.True(TypeLoader.LoadType(N) != null, N));
        }

        [Fact]
        public void EveryControlOfTheUIConfigurationHasATemplate()
        {
            // The control factory finds a control's template by its element name (TypeOf); a View
            // only holds a page's or widget's controls.
            XNamespace xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Keys of the top-level resources in the ControlDictionary.xaml embedded in the
            // package assembly, read from their x:Key attributes.
            string[] keys = XDocument.Load(s_Package.GetManifestResourceStream("ControlDictionary.xaml"))
                .Root.Elements().Select(E => (string)E.Attribute(xaml + "Key")).ToArray();
            XDocument ui = XDocument.Load(Path.Combine(s_PackageFolder, "Repositories", "ZALREVAN.UI.xml"));
            // IsAssignableFrom returns false for a null type, so an entry whose type does not load
            // is skipped rather than throwing. Only entries defining controls are kept.
            string[] controls = ui.Descendants("add")
                .Where(A => typeof(ControlDefinition).IsAssignableFrom(TypeLoader.LoadType((string)A.Attribute("type"))))
                .Select(A => (string)A.Attribute("name")).Where(N => N != "View").ToArray();

            // Guards against Assert.All passing on an empty list, as NotEmpty does above for the
            // series.
            Assert.NotEmpty(controls);
            Assert.All(controls, C => Assert.Contains(C, keys));
        }
    }
}
