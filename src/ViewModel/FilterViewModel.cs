/*
 * Drives a filter panel over a list of Article objects: it turns the articles in scope into
 * choosable values, tracks what the user picks, and reports filtered results through the
 * ShowResult event. _searchPossibilities is built by StandardProductInformationProvider from one
 * of three sources: the whole database, one region's articles or a text-search result. It feeds
 * the Load*Filter methods that fill the bound lists and slider limits, and HideEmptyFilters then
 * collapses the sections that have nothing to offer. Each selection command stores the picked
 * items in a _selected field, recounts that section's header and calls Search, which packs every
 * choice into a SearchCriteria for FilterService. The _initializing flag makes Search return at
 * once while filters are reloaded or reset, so rebuilding state never fires a search midway. After
 * construction, one of the InitializeFilterViewModel overloads must run before the lists are
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Dial.PlugIns.Backend.ArticleSearch.Filter;
using Dial.PlugIns.Backend.ArticleSearch.Queries;
using Dial.PlugIns.Models;
using Dial.PlugIns.Models.Enums;
using Dial.PlugIns.Models.Filter;
using Dial.PlugIns.Models.Queries;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugInComponents.Model;
using Dial.PlugInComponents.Translations;

namespace Dial.PlugIns.Standard.Offline.ViewModel
{
    /// <summary>
    /// Derives from ViewModelBase, whose RaisePropertyChanged every notifying setter here calls
    /// with a literal property name. Renaming a property therefore means changing that string too,
    /// or the view stops being told about it.
    /// </summary>
    internal class FilterViewModel : ViewModelBase
    {
        /// <summary>
        /// _databaseAccess.Articles is the full article set, and _databaseAccess.Regions maps each
        /// region name to the articles it uses. Both are read again on every scope change rather
        /// than being copied into this class.
        /// </summary>
        private readonly DatabaseAccess _databaseAccess;
        /// <summary>
        /// Supplies SelectedRegion and Regions. Throughout this class the first entry of Regions
        /// counts as no region, meaning the whole database, and any other name is looked up in
        /// _databaseAccess.Regions.
        /// </summary>
        private readonly RegionController _regionController;
        private readonly LoggingController _loggingController;
        /// <summary>
        /// Supplies the display names of the twenty numbered groups. A blank name both collapses
        /// that group's section in HideEmptyFilters and makes its header fall back to the text
        /// GroupN.
        /// </summary>
        private readonly LocalizedConfiguration _config;
        /// <summary>
        /// Describes the values present in the current scope. It is replaced as a whole whenever
        /// the scope changes, and every Load*Filter method, HideEmptyFilters and the *Filled checks
        /// read it, so it must be assigned before any of them runs.
        /// </summary>
        private SearchPossibilities _searchPossibilities;
        /// <summary>
        /// Turns any article list into a SearchPossibilities; this one instance serves the
        /// constructor and every later scope change.
        /// </summary>
        private readonly StandardProductInformationProvider _pip;

        /// <summary>
        /// Items offered in each numbered group's list, copied from _searchPossibilities by the
        /// matching LoadGroupNFilter and emptied by ResetFilters.
        /// </summary>
        private List<string> _group1Elements;
        private List<string> _group2Elements;
        private List<string> _group3Elements;
        private List<string> _group4Elements;
        private List<string> _group5Elements;
        private List<string> _group6Elements;
        private List<string> _group7Elements;
        private List<string> _group8Elements;
        private List<string> _group9Elements;
        private List<string> _group10Elements;
        private List<string> _group11Elements;
        private List<string> _group12Elements;
        private List<string> _group13Elements;
        private List<string> _group14Elements;
        private List<string> _group15Elements;
        private List<string> _group16Elements;
        private List<string> _group17Elements;
        private List<string> _group18Elements;
        private List<string> _group19Elements;
        private List<string> _group20Elements;
        /// <summary>
        /// The IP and IK lists, like the light colour list, begin with a "-" entry that stands for
        /// no choice; the other lists hold only real values taken from the scope.
        /// </summary>
        private List<string> _ip;
        private List<string> _ik;
        private List<string> _productTypes;
        private List<string> _applications;
        private List<string> _mountingTypes;
        private List<string> _lampTypes;
        private List<string> _sockets;
        private List<string> _lightDistributions;
        private List<string> _lightColours;
        private List<string> _lightDistributionTypes;
        private List<string> _shapes;
        private List<string> _labels;
        private List<string> _emergencyLighting;
        private List<string> _emergencyPowerSupplies;
        /// <summary>
        /// Single-choice selections. A value of "-" or null means unset, and the header methods
        /// count these choices only when they hold something else.
        /// </summary>
        private string _selectedIp;
        private string _selectedIk;
        private string _selectedLightColour;
        /// <summary>
        /// Nullable so that an empty input means no bound. Null, zero and negative values add
        /// nothing to the mounting and shape headers, and null goes into SearchCriteria as an open
        /// bound.
        /// </summary>
        private int? _selectedInstallationLengthMin;
        private int? _selectedInstallationLengthMax;
        private int? _selectedInstallationWidthMin;
        private int? _selectedInstallationWidthMax;
        private int? _selectedInstallationDepthMin;
        private int? _selectedInstallationDepthMax;
        private int? _selectedLengthMin;
        private int? _selectedLengthMax;
        private int? _selectedWidthMin;
        private int? _selectedWidthMax;
        private int? _selectedHeightMin;
        private int? _selectedHeightMax;
        /// <summary>
        /// Expander open states bound to the view; ResetFilters forces all twenty-nine closed.
        /// </summary>
        private bool _group1ExpanderExpanded;
        private bool _group2ExpanderExpanded;
        private bool _group3ExpanderExpanded;
        private bool _group4ExpanderExpanded;
        private bool _group5ExpanderExpanded;
        private bool _group6ExpanderExpanded;
        private bool _group7ExpanderExpanded;
        private bool _group8ExpanderExpanded;
        private bool _group9ExpanderExpanded;
        private bool _group10ExpanderExpanded;
        private bool _group11ExpanderExpanded;
        private bool _group12ExpanderExpanded;
        private bool _group13ExpanderExpanded;
        private bool _group14ExpanderExpanded;
        private bool _group15ExpanderExpanded;
        private bool _group16ExpanderExpanded;
        private bool _group17ExpanderExpanded;
        private bool _group18ExpanderExpanded;
        private bool _group19ExpanderExpanded;
        private bool _group20ExpanderExpanded;
        private bool _applicationAreaExpanderExpanded;
        private bool _mountingExpanderExpanded;
        private bool _lampTypeExpanderExpanded;
        private bool _socketExpanderExpanded;
        private bool _lightColourExpanderExpanded;
        private bool _lightDistributionExpanderExpanded;
        private bool _shapeAndDimensionsExpanderExpanded;
        private bool _safetyExpanderExpanded;
        private bool _emergencyExpanderExpanded;
        /// <summary>
        /// Header texts, each rebuilt by its Update*FilterHeader method as the display name plus,
        /// when positive, the number of active choices in that section.
        /// </summary>
        private string _headerGroup1;
        private string _headerGroup2;
        private string _headerGroup3;
        private string _headerGroup4;
        private string _headerGroup5;
        private string _headerGroup6;
        private string _headerGroup7;
        private string _headerGroup8;
        private string _headerGroup9;
        private string _headerGroup10;
        private string _headerGroup11;
        private string _headerGroup12;
        private string _headerGroup13;
        private string _headerGroup14;
        private string _headerGroup15;
        private string _headerGroup16;
        private string _headerGroup17;
        private string _headerGroup18;
        private string _headerGroup19;
        private string _headerGroup20;
        private string _headerApplicationArea;
        private string _headerMounting;
        private string _headerLampType;
        private string _headerSocket;
        private string _headerLightColour;
        private string _headerLightDistribution;
        private string _headerShapeAndDimensions;
        private string _headerSafety;
        private string _headerEmergency;
        /// <summary>
        /// Slider state: ValueMin and ValueMax hold the range the scope offers, while LowerValue
        /// and UpperValue hold the thumbs the user moves. The thumbs go straight into
        /// SearchCriteria, even when no change notification was raised for them.
        /// </summary>
        private double _valueMinTotalPower;
        private double _valueMaxTotalPower;
        private double _lowerValueTotalPower;
        private double _upperValueTotalPower;
        private double _lowerValueEfficacy;
        private double _upperValueEfficacy;
        private double _valueMinTotalFlux;
        private double _valueMaxTotalFlux;
        private double _lowerValueTotalFlux;
        private double _upperValueTotalFlux;
        /// <summary>
        /// Colour temperatures are whole numbers, so, unlike the power and flux thumbs, their
        /// thumbs are stored without rounding.
        /// </summary>
        private int _valueMinColourTemperature;
        private int _valueMaxColourTemperature;
        private int _lowerValueColourTemperature;
        private int _upperValueColourTemperature;
        /// <summary>
        /// A value of 0 means no minimum colour rendering index. It is always copied into
        /// SearchCriteria, so FilterService receives 0 in that case as well.
        /// </summary>
        private int _valueCri;
        /// <summary>
        /// While true, Search returns at once. InitializeFilters and ResetFilters set it around
        /// bulk changes, so property setters and view events raised during a rebuild do not each
        /// start a search.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Marks that the scope is _textSearchResult rather than the database. Search filters that
        /// list instead of all articles, and ResetSearch and RegionSelectionChanged are the only
        /// places that leave the mode.
        /// </summary>
        private bool _textSearchMode;
        private List<Article> _textSearchResult;

        /// <summary>
        /// Commands the view invokes when a selection or slider changes; InitializeCommands creates
        /// all of them from the constructor. The multi-select commands expect their parameter to be
        /// the selected items as an IList&lt;object&gt; of strings.
        /// </summary>
        public ICommand Group1SelectionChangedCommand { get; set; }
        public ICommand Group2SelectionChangedCommand { get; set; }
        public ICommand Group3SelectionChangedCommand { get; set; }
        public ICommand Group4SelectionChangedCommand { get; set; }
        public ICommand Group5SelectionChangedCommand { get; set; }
        public ICommand Group6SelectionChangedCommand { get; set; }
        public ICommand Group7SelectionChangedCommand { get; set; }
        public ICommand Group8SelectionChangedCommand { get; set; }
        public ICommand Group9SelectionChangedCommand { get; set; }
        public ICommand Group10SelectionChangedCommand { get; set; }
        public ICommand Group11SelectionChangedCommand { get; set; }
        public ICommand Group12SelectionChangedCommand { get; set; }
        public ICommand Group13SelectionChangedCommand { get; set; }
        public ICommand Group14SelectionChangedCommand { get; set; }
        public ICommand Group15SelectionChangedCommand { get; set; }
        public ICommand Group16SelectionChangedCommand { get; set; }
        public ICommand Group17SelectionChangedCommand { get; set; }
        public ICommand Group18SelectionChangedCommand { get; set; }
        public ICommand Group19SelectionChangedCommand { get; set; }
        public ICommand Group20SelectionChangedCommand { get; set; }
        public ICommand ProductTypeSelectionChangedCommand { get; set; }
        public ICommand ApplicationSelectionChangedCommand { get; set; }
        public ICommand MountingTypeSelectionChangedCommand { get; set; }
        public ICommand LampTypeSelectionChangedCommand { get; set; }
        public ICommand SocketSelectionChangedCommand { get; set; }
        public ICommand LightColourSelectionChangedCommand { get; set; }
        public ICommand LightDistributionSelectionChangedCommand { get; set; }
        public ICommand LightDistributionTypeSelectionChangedCommand { get; set; }
        public ICommand ShapeSelectionChangedCommand { get; set; }
        public ICommand IkSelectionChangedCommand { get; set; }
        public ICommand IpSelectionChangedCommand { get; set; }
        public ICommand LabelSelectionChangedCommand { get; set; }
        public ICommand EmergencyLightingSelectionChangedCommand { get; set; }
        public ICommand EmergencyPowerSupplySelectionChangedCommand { get; set; }
        /// <summary>
        /// Slider commands ignore their parameter, because Search reads the LowerValue and
        /// UpperValue fields as they currently stand.
        /// </summary>
        public ICommand TotalPowerSelectionChangedCommand { get; set; }
        public ICommand EfficacySelectionChangedCommand { get; set; }
        public ICommand TotalFluxSelectionChangedCommand { get; set; }
        public ICommand ColourTemperatureSelectionChangedCommand { get; set; }
        public ICommand CriSelectionChangedCommand { get; set; }
        /// <summary>
        /// Runs ResetSearch, which clears every choice and shows the whole current scope again.
        /// </summary>
        public ICommand ResetCommand { get; set; }

        /// <summary>
        /// Plain auto-properties assigned only in HideEmptyFilters.
        /// </summary>
        public Visibility Group1ExpanderVisibility { get; set; }
        public Visibility Group2ExpanderVisibility { get; set; }
        public Visibility Group3ExpanderVisibility { get; set; }
        public Visibility Group4ExpanderVisibility { get; set; }
        public Visibility Group5ExpanderVisibility { get; set; }
        public Visibility Group6ExpanderVisibility { get; set; }
        public Visibility Group7ExpanderVisibility { get; set; }
        public Visibility Group8ExpanderVisibility { get; set; }
        public Visibility Group9ExpanderVisibility { get; set; }
        public Visibility Group10ExpanderVisibility { get; set; }
        public Visibility Group11ExpanderVisibility { get; set; }
        public Visibility Group12ExpanderVisibility { get; set; }
        public Visibility Group13ExpanderVisibility { get; set; }
        public Visibility Group14ExpanderVisibility { get; set; }
        public Visibility Group15ExpanderVisibility { get; set; }
        public Visibility Group16ExpanderVisibility { get; set; }
        public Visibility Group17ExpanderVisibility { get; set; }
        public Visibility Group18ExpanderVisibility { get; set; }
        public Visibility Group19ExpanderVisibility { get; set; }
        public Visibility Group20ExpanderVisibility { get; set; }
        public Visibility ApplicationAreaExpanderVisibility { get; set; }
        /// <summary>
        /// Where a section holds two or three lists, each list has its own visibility, and
        /// HideEmptyFilters derives the expander's visibility from them.
        /// </summary>
        public Visibility ProductTypesVisibility { get; set; }
        public Visibility ApplicationsVisibility { get; set; }
        public Visibility MountingExpanderVisibility { get; set; }
        public Visibility MountingTypesVisibility { get; set; }
        public Visibility InstallationDimensionsVisibility { get; set; }
        public Visibility LampTypeExpanderVisibility { get; set; }
        public Visibility SocketExpanderVisibility { get; set; }
        public Visibility LightColourVisibility { get; set; }
        public Visibility ColourTemperatureVisibility { get; set; }
        public Visibility LightDistributionExpanderVisibility { get; set; }
        public Visibility LightDistributionsVisibility { get; set; }
        public Visibility LightDistributionTypesVisibility { get; set; }
        public Visibility ShapeAndDimensionsExpanderVisibility { get; set; }
        public Visibility ShapesVisibility { get; set; }
        public Visibility DimensionsVisibility { get; set; }
        public Visibility SafetyExpanderVisibility { get; set; }
        public Visibility IpVisibility { get; set; }
        public Visibility IkVisibility { get; set; }
        public Visibility LabelsVisibility { get; set; }
        public Visibility EmergencyExpanderVisibility { get; set; }
        public Visibility EmergencyLightingVisibility { get; set; }
        public Visibility EmergencyPowerSupplyVisibility { get; set; }

        /// <summary>
        /// Replacing a list raises a change notification, but adding to the existing list does not.
        /// That is why the lists that start with "-" are refreshed through their collection view
        /// after AddRange.
        /// </summary>
        public List<string> Group1Elements { get => _group1Elements; set { _group1Elements = value; RaisePropertyChanged("Group1Elements"); } }
        public List<string> Group2Elements { get => _group2Elements; set { _group2Elements = value; RaisePropertyChanged("Group2Elements"); } }
        public List<string> Group3Elements { get => _group3Elements; set { _group3Elements = value; RaisePropertyChanged("Group3Elements"); } }
        public List<string> Group4Elements { get => _group4Elements; set { _group4Elements = value; RaisePropertyChanged("Group4Elements"); } }
        public List<string> Group5Elements { get => _group5Elements; set { _group5Elements = value; RaisePropertyChanged("Group5Elements"); } }
        public List<string> Group6Elements { get => _group6Elements; set { _group6Elements = value; RaisePropertyChanged("Group6Elements"); } }
        public List<string> Group7Elements { get => _group7Elements; set { _group7Elements = value; RaisePropertyChanged("Group7Elements"); } }
        public List<string> Group8Elements { get => _group8Elements; set { _group8Elements = value; RaisePropertyChanged("Group8Elements"); } }
        public List<string> Group9Elements { get => _group9Elements; set { _group9Elements = value; RaisePropertyChanged("Group9Elements"); } }
        public List<string> Group10Elements { get => _group10Elements; set { _group10Elements = value; RaisePropertyChanged("Group10Elements"); } }
        public List<string> Group11Elements { get => _group11Elements; set { _group11Elements = value; RaisePropertyChanged("Group11Elements"); } }
        public List<string> Group12Elements { get => _group12Elements; set { _group12Elements = value; RaisePropertyChanged("Group12Elements"); } }
        public List<string> Group13Elements { get => _group13Elements; set { _group13Elements = value; RaisePropertyChanged("Group13Elements"); } }
        public List<string> Group14Elements { get => _group14Elements; set { _group14Elements = value; RaisePropertyChanged("Group14Elements"); } }
        public List<string> Group15Elements { get => _group15Elements; set { _group15Elements = value; RaisePropertyChanged("Group15Elements"); } }
        public List<string> Group16Elements { get => _group16Elements; set { _group16Elements = value; RaisePropertyChanged("Group16Elements"); } }
        public List<string> Group17Elements { get => _group17Elements; set { _group17Elements = value; RaisePropertyChanged("Group17Elements"); } }
        public List<string> Group18Elements { get => _group18Elements; set { _group18Elements = value; RaisePropertyChanged("Group18Elements"); } }
        public List<string> Group19Elements { get => _group19Elements; set { _group19Elements = value; RaisePropertyChanged("Group19Elements"); } }
        public List<string> Group20Elements { get => _group20Elements; set { _group20Elements = value; RaisePropertyChanged("Group20Elements"); } }
        public List<string> Ip { get => _ip; set { _ip = value; RaisePropertyChanged("Ip"); } }
        public List<string> Ik { get => _ik; set { _ik = value; RaisePropertyChanged("Ik"); } }
        public List<string> ProductTypes { get => _productTypes; set { _productTypes = value; RaisePropertyChanged("ProductTypes"); } }
        public List<string> Applications { get => _applications; set { _applications = value; RaisePropertyChanged("Applications"); } }
        public List<string> MountingTypes { get => _mountingTypes; set { _mountingTypes = value; RaisePropertyChanged("MountingTypes"); } }
        public List<string> LampTypes { get => _lampTypes; set { _lampTypes = value; RaisePropertyChanged("LampTypes"); } }
        public List<string> Sockets { get => _sockets; set { _sockets = value; RaisePropertyChanged("Sockets"); } }
        public List<string> LightDistributions { get => _lightDistributions; set { _lightDistributions = value; RaisePropertyChanged("LightDistributions"); } }
        public List<string> LightColours { get => _lightColours; set { _lightColours = value; RaisePropertyChanged("LightColours"); } }
        public List<string> LightDistributionTypes { get => _lightDistributionTypes; set { _lightDistributionTypes = value; RaisePropertyChanged("LightDistributionTypes"); } }
        public List<string> Shapes { get => _shapes; set { _shapes = value; RaisePropertyChanged("Shapes"); } }
        public List<string> Labels { get => _labels; set { _labels = value; RaisePropertyChanged("Labels"); } }
        public List<string> EmergencyLighting { get => _emergencyLighting; set { _emergencyLighting = value; RaisePropertyChanged("EmergencyLighting"); } }
        public List<string> EmergencyPowerSupplies { get => _emergencyPowerSupplies; set { _emergencyPowerSupplies = value; RaisePropertyChanged("EmergencyPowerSupplies"); } }
        /// <summary>
        /// These setters only notify; the matching selection commands are what store the choice in
        /// the backing field and start the search.
        /// </summary>
        public string SelectedIp { get => _selectedIp; set { _selectedIp = value; RaisePropertyChanged("SelectedIp"); } }
        public string SelectedIk { get => _selectedIk; set { _selectedIk = value; RaisePropertyChanged("SelectedIk"); } }
        public string SelectedLightColour { get => _selectedLightColour; set { _selectedLightColour = value; RaisePropertyChanged("SelectedLightColour"); } }
        /// <summary>
        /// Every dimension setter goes through InstallationDimensionsValueChanged or
        /// DimensionsValueChanged. Each change therefore notifies, recounts the section header and
        /// searches, unless _initializing is set.
        /// </summary>
        public int? SelectedInstallationLengthMin { get => _selectedInstallationLengthMin; set { _selectedInstallationLengthMin = value; InstallationDimensionsValueChanged("SelectedInstallationLengthMin"); } }
        public int? SelectedInstallationLengthMax { get => _selectedInstallationLengthMax; set { _selectedInstallationLengthMax = value; InstallationDimensionsValueChanged("SelectedInstallationLengthMax"); } }
        public int? SelectedInstallationWidthMin { get => _selectedInstallationWidthMin; set { _selectedInstallationWidthMin = value; InstallationDimensionsValueChanged("SelectedInstallationWidthMin"); } }
        public int? SelectedInstallationWidthMax { get => _selectedInstallationWidthMax; set { _selectedInstallationWidthMax = value; InstallationDimensionsValueChanged("SelectedInstallationWidthMax"); } }
        public int? SelectedInstallationDepthMin { get => _selectedInstallationDepthMin; set { _selectedInstallationDepthMin = value; InstallationDimensionsValueChanged("SelectedInstallationDepthMin"); } }
        public int? SelectedInstallationDepthMax { get => _selectedInstallationDepthMax; set { _selectedInstallationDepthMax = value; InstallationDimensionsValueChanged("SelectedInstallationDepthMax"); } }
        public int? SelectedLengthMin { get => _selectedLengthMin; set { _selectedLengthMin = value; DimensionsValueChanged("SelectedLengthMin"); } }
        public int? SelectedLengthMax { get => _selectedLengthMax; set { _selectedLengthMax = value; DimensionsValueChanged("SelectedLengthMax"); } }
        public int? SelectedWidthMin { get => _selectedWidthMin; set { _selectedWidthMin = value; DimensionsValueChanged("SelectedWidthMin"); } }
        public int? SelectedWidthMax { get => _selectedWidthMax; set { _selectedWidthMax = value; DimensionsValueChanged("SelectedWidthMax"); } }
        public int? SelectedHeightMin { get => _selectedHeightMin; set { _selectedHeightMin = value; DimensionsValueChanged("SelectedHeightMin"); } }
        public int? SelectedHeightMax { get => _selectedHeightMax; set { _selectedHeightMax = value; DimensionsValueChanged("SelectedHeightMax"); } }

        public bool Group1ExpanderExpanded { get => _group1ExpanderExpanded; set { _group1ExpanderExpanded = value; RaisePropertyChanged("Group1ExpanderExpanded"); } }
        public bool Group2ExpanderExpanded { get => _group2ExpanderExpanded; set { _group2ExpanderExpanded = value; RaisePropertyChanged("Group2ExpanderExpanded"); } }
        public bool Group3ExpanderExpanded { get => _group3ExpanderExpanded; set { _group3ExpanderExpanded = value; RaisePropertyChanged("Group3ExpanderExpanded"); } }
        public bool Group4ExpanderExpanded { get => _group4ExpanderExpanded; set { _group4ExpanderExpanded = value; RaisePropertyChanged("Group4ExpanderExpanded"); } }
        public bool Group5ExpanderExpanded { get => _group5ExpanderExpanded; set { _group5ExpanderExpanded = value; RaisePropertyChanged("Group5ExpanderExpanded"); } }
        public bool Group6ExpanderExpanded { get => _group6ExpanderExpanded; set { _group6ExpanderExpanded = value; RaisePropertyChanged("Group6ExpanderExpanded"); } }
        public bool Group7ExpanderExpanded { get => _group7ExpanderExpanded; set { _group7ExpanderExpanded = value; RaisePropertyChanged("Group7ExpanderExpanded"); } }
        public bool Group8ExpanderExpanded { get => _group8ExpanderExpanded; set { _group8ExpanderExpanded = value; RaisePropertyChanged("Group8ExpanderExpanded"); } }
        public bool Group9ExpanderExpanded { get => _group9ExpanderExpanded; set { _group9ExpanderExpanded = value; RaisePropertyChanged("Group9ExpanderExpanded"); } }
        public bool Group10ExpanderExpanded { get => _group10ExpanderExpanded; set { _group10ExpanderExpanded = value; RaisePropertyChanged("Group10ExpanderExpanded"); } }
        public bool Group11ExpanderExpanded { get => _group11ExpanderExpanded; set { _group11ExpanderExpanded = value; RaisePropertyChanged("Group11ExpanderExpanded"); } }
        public bool Group12ExpanderExpanded { get => _group12ExpanderExpanded; set { _group12ExpanderExpanded = value; RaisePropertyChanged("Group12ExpanderExpanded"); } }
        public bool Group13ExpanderExpanded { get => _group13ExpanderExpanded; set { _group13ExpanderExpanded = value; RaisePropertyChanged("Group13ExpanderExpanded"); } }
        public bool Group14ExpanderExpanded { get => _group14ExpanderExpanded; set { _group14ExpanderExpanded = value; RaisePropertyChanged("Group14ExpanderExpanded"); } }
        public bool Group15ExpanderExpanded { get => _group15ExpanderExpanded; set { _group15ExpanderExpanded = value; RaisePropertyChanged("Group15ExpanderExpanded"); } }
        public bool Group16ExpanderExpanded { get => _group16ExpanderExpanded; set { _group16ExpanderExpanded = value; RaisePropertyChanged("Group16ExpanderExpanded"); } }
        public bool Group17ExpanderExpanded { get => _group17ExpanderExpanded; set { _group17ExpanderExpanded = value; RaisePropertyChanged("Group17ExpanderExpanded"); } }
        public bool Group18ExpanderExpanded { get => _group18ExpanderExpanded; set { _group18ExpanderExpanded = value; RaisePropertyChanged("Group18ExpanderExpanded"); } }
        public bool Group19ExpanderExpanded { get => _group19ExpanderExpanded; set { _group19ExpanderExpanded = value; RaisePropertyChanged("Group19ExpanderExpanded"); } }
        public bool Group20ExpanderExpanded { get => _group20ExpanderExpanded; set { _group20ExpanderExpanded = value; RaisePropertyChanged("Group20ExpanderExpanded"); } }
        public bool ApplicationAreaExpanderExpanded { get => _applicationAreaExpanderExpanded; set { _applicationAreaExpanderExpanded = value; RaisePropertyChanged("ApplicationAreaExpanderExpanded"); } }
        public bool MountingExpanderExpanded { get => _mountingExpanderExpanded; set { _mountingExpanderExpanded = value; RaisePropertyChanged("MountingExpanderExpanded"); } }
        public bool LampTypeExpanderExpanded { get => _lampTypeExpanderExpanded; set { _lampTypeExpanderExpanded = value; RaisePropertyChanged("LampTypeExpanderExpanded"); } }
        public bool SocketExpanderExpanded { get => _socketExpanderExpanded; set { _socketExpanderExpanded = value; RaisePropertyChanged("SocketExpanderExpanded"); } }
        public bool LightColourExpanderExpanded { get => _lightColourExpanderExpanded; set { _lightColourExpanderExpanded = value; RaisePropertyChanged("LightColourExpanderExpanded"); } }
        public bool LightDistributionExpanderExpanded { get => _lightDistributionExpanderExpanded; set { _lightDistributionExpanderExpanded = value; RaisePropertyChanged("LightDistributionExpanderExpanded"); } }
        public bool ShapeAndDimensionsExpanderExpanded { get => _shapeAndDimensionsExpanderExpanded; set { _shapeAndDimensionsExpanderExpanded = value; RaisePropertyChanged("ShapeAndDimensionsExpanderExpanded"); } }
        public bool SafetyExpanderExpanded { get => _safetyExpanderExpanded; set { _safetyExpanderExpanded = value; RaisePropertyChanged("SafetyExpanderExpanded"); } }
        public bool EmergencyExpanderExpanded { get => _emergencyExpanderExpanded; set { _emergencyExpanderExpanded = value; RaisePropertyChanged("EmergencyExpanderExpanded"); } }

        public string HeaderGroup1 { get => _headerGroup1; set { _headerGroup1 = value; RaisePropertyChanged("HeaderGroup1"); } }
        public string HeaderGroup2 { get => _headerGroup2; set { _headerGroup2 = value; RaisePropertyChanged("HeaderGroup2"); } }
        public string HeaderGroup3 { get => _headerGroup3; set { _headerGroup3 = value; RaisePropertyChanged("HeaderGroup3"); } }
        public string HeaderGroup4 { get => _headerGroup4; set { _headerGroup4 = value; RaisePropertyChanged("HeaderGroup4"); } }
        public string HeaderGroup5 { get => _headerGroup5; set { _headerGroup5 = value; RaisePropertyChanged("HeaderGroup5"); } }
        public string HeaderGroup6 { get => _headerGroup6; set { _headerGroup6 = value; RaisePropertyChanged("HeaderGroup6"); } }
        public string HeaderGroup7 { get => _headerGroup7; set { _headerGroup7 = value; RaisePropertyChanged("HeaderGroup7"); } }
        public string HeaderGroup8 { get => _headerGroup8; set { _headerGroup8 = value; RaisePropertyChanged("HeaderGroup8"); } }
        public string HeaderGroup9 { get => _headerGroup9; set { _headerGroup9 = value; RaisePropertyChanged("HeaderGroup9"); } }
        public string HeaderGroup10 { get => _headerGroup10; set { _headerGroup10 = value; RaisePropertyChanged("HeaderGroup10"); } }
        public string HeaderGroup11 { get => _headerGroup11; set { _headerGroup11 = value; RaisePropertyChanged("HeaderGroup11"); } }
        public string HeaderGroup12 { get => _headerGroup12; set { _headerGroup12 = value; RaisePropertyChanged("HeaderGroup12"); } }
        public string HeaderGroup13 { get => _headerGroup13; set { _headerGroup13 = value; RaisePropertyChanged("HeaderGroup13"); } }
        public string HeaderGroup14 { get => _headerGroup14; set { _headerGroup14 = value; RaisePropertyChanged("HeaderGroup14"); } }
        public string HeaderGroup15 { get => _headerGroup15; set { _headerGroup15 = value; RaisePropertyChanged("HeaderGroup15"); } }
        public string HeaderGroup16 { get => _headerGroup16; set { _headerGroup16 = value; RaisePropertyChanged("HeaderGroup16"); } }
        public string HeaderGroup17 { get => _headerGroup17; set { _headerGroup17 = value; RaisePropertyChanged("HeaderGroup17"); } }
        public string HeaderGroup18 { get => _headerGroup18; set { _headerGroup18 = value; RaisePropertyChanged("HeaderGroup18"); } }
        public string HeaderGroup19 { get => _headerGroup19; set { _headerGroup19 = value; RaisePropertyChanged("HeaderGroup19"); } }
        public string HeaderGroup20 { get => _headerGroup20; set { _headerGroup20 = value; RaisePropertyChanged("HeaderGroup20"); } }
        public string HeaderApplicationArea { get => _headerApplicationArea; set { _headerApplicationArea = value; RaisePropertyChanged("HeaderApplicationArea"); } }
        public string HeaderMounting { get => _headerMounting; set { _headerMounting = value; RaisePropertyChanged("HeaderMounting"); } }
        public string HeaderLampType { get => _headerLampType; set { _headerLampType = value; RaisePropertyChanged("HeaderLampType"); } }
        public string HeaderSocket { get => _headerSocket; set { _headerSocket = value; RaisePropertyChanged("HeaderSocket"); } }
        public string HeaderLightColour { get => _headerLightColour; set { _headerLightColour = value; RaisePropertyChanged("HeaderLightColour"); } }
        public string HeaderLightDistribution { get => _headerLightDistribution; set { _headerLightDistribution = value; RaisePropertyChanged("HeaderLightDistribution"); } }
        public string HeaderShapeAndDimensions { get => _headerShapeAndDimensions; set { _headerShapeAndDimensions = value; RaisePropertyChanged("HeaderShapeAndDimensions"); } }
        public string HeaderSafety { get => _headerSafety; set { _headerSafety = value; RaisePropertyChanged("HeaderSafety"); } }
        public string HeaderEmergency { get => _headerEmergency; set { _headerEmergency = value; RaisePropertyChanged("HeaderEmergency"); } }


        /// <summary>
        /// Equal values are skipped, so a scope change that yields the same limit raises nothing.
        /// double.Equals treats NaN as equal to NaN, so a NaN limit is not announced twice either.
        /// </summary>
        public double ValueMinTotalPower
        {
            get => _valueMinTotalPower;
            set
            {
                if (value.Equals(_valueMinTotalPower)) return;
                _valueMinTotalPower = value;
                RaisePropertyChanged("ValueMinTotalPower");
            }
        }

        public double ValueMaxTotalPower
        {
            get => _valueMaxTotalPower;
            set
            {
                if (value.Equals(_valueMaxTotalPower)) return;
                _valueMaxTotalPower = value;
                RaisePropertyChanged("ValueMaxTotalPower");
            }
        }

        /// <summary>
        /// The lower thumb is rounded down and the upper one up, so rounding only ever widens the
        /// chosen range: setting 12.7 and 45.2 stores 12 and 46.
        /// </summary>
        public double LowerValueTotalPower
        {
            get => _lowerValueTotalPower;
            set
            {
                // Stored first, even when it ends up above the upper thumb; ValidateValues then
                // decides only whether the view is told.
                _lowerValueTotalPower = Math.Floor(value);
                ValidateValues(nameof(LowerValueTotalPower), _lowerValueTotalPower, _upperValueTotalPower);
            }
        }

        public double UpperValueTotalPower
        {
            get => _upperValueTotalPower;
            set
            {
                _upperValueTotalPower = Math.Ceiling(value);
                ValidateValues(nameof(UpperValueTotalPower), _lowerValueTotalPower, _upperValueTotalPower);
            }
        }

        /// <summary>
        /// The efficacy limits are set only by LoadPowerFilter and, unlike the power and flux
        /// limits, have no equality check and no notification of their own.
        /// </summary>
        public double ValueMinEfficacy { get; set; }

        public double ValueMaxEfficacy { get; set; }

        /// <summary>
        /// Efficacy thumbs follow the same floor and ceiling rule, and the same ordering check
        /// before notifying, as total power.
        /// </summary>
        public double LowerValueEfficacy
        {
            get => _lowerValueEfficacy;
            set
            {
                _lowerValueEfficacy = Math.Floor(value);
                ValidateValues(nameof(LowerValueEfficacy), _lowerValueEfficacy, _upperValueEfficacy);
            }
        }

        public double UpperValueEfficacy
        {
            get => _upperValueEfficacy;
            set
            {
                _upperValueEfficacy = Math.Ceiling(value);
                ValidateValues(nameof(UpperValueEfficacy), _lowerValueEfficacy, _upperValueEfficacy);
            }
        }

        public double ValueMinTotalFlux
        {
            get => _valueMinTotalFlux;
            set
            {
                if (value.Equals(_valueMinTotalFlux)) return;
                _valueMinTotalFlux = value;
                RaisePropertyChanged("ValueMinTotalFlux");
            }
        }

        public double ValueMaxTotalFlux
        {
            get => _valueMaxTotalFlux;
            set
            {
                if (value.Equals(_valueMaxTotalFlux)) return;
                _valueMaxTotalFlux = value;
                RaisePropertyChanged("ValueMaxTotalFlux");
            }
        }

        /// <summary>
        /// Flux thumbs round the same way, e.g. 899.5 and 2400.1 become 899 and 2401.
        /// </summary>
        public double LowerValueTotalFlux
        {
            get => _lowerValueTotalFlux;
            set
            {
                _lowerValueTotalFlux = Math.Floor(value);
                ValidateValues(nameof(LowerValueTotalFlux), _lowerValueTotalFlux, _upperValueTotalFlux);
            }
        }

        public double UpperValueTotalFlux
        {
            get => _upperValueTotalFlux;
            set
            {
                _upperValueTotalFlux = Math.Ceiling(value);
                ValidateValues(nameof(UpperValueTotalFlux), _lowerValueTotalFlux, _upperValueTotalFlux);
            }
        }

        /// <summary>
        /// Integer limits compare with ==, so setting an equal value raises nothing.
        /// </summary>
        public int ValueMinColourTemperature
        {
            get => _valueMinColourTemperature;
            set
            {
                if (value == _valueMinColourTemperature) return;
                _valueMinColourTemperature = value;
                RaisePropertyChanged("ValueMinColourTemperature");
            }
        }

        public int ValueMaxColourTemperature
        {
            get => _valueMaxColourTemperature;
            set
            {
                if (value == _valueMaxColourTemperature) return;
                _valueMaxColourTemperature = value;
                RaisePropertyChanged("ValueMaxColourTemperature");
            }
        }

        /// <summary>
        /// Stored as given and notified only while it does not exceed the upper thumb. For example,
        /// a lower value of 6500 against an upper value of 4000 is kept and sent in the criteria
        /// but not announced to the view.
        /// </summary>
        public int LowerValueColourTemperature
        {
            get => _lowerValueColourTemperature;
            set
            {
                _lowerValueColourTemperature = value;
                ValidateValues(nameof(LowerValueColourTemperature), _lowerValueColourTemperature, _upperValueColourTemperature);
            }
        }

        public int UpperValueColourTemperature
        {
            get => _upperValueColourTemperature;
            set
            {
                _upperValueColourTemperature = value;
                ValidateValues(nameof(UpperValueColourTemperature), _lowerValueColourTemperature, _upperValueColourTemperature);
            }
        }

        /// <summary>
        /// Caps the CRI slider at the scope's ColorRenderingIndex. As an auto-property it raises no
        /// change of its own.
        /// </summary>
        public int ValueMaxCri { get; set; }

        /// <summary>
        /// Reuses the range check with 0 as the lower bound. Any value from 0 upward therefore
        /// notifies and refreshes the light colour header, while a negative value is stored
        /// silently.
        /// </summary>
        public int ValueCri
        {
            get => _valueCri;
            set
            {
                _valueCri = value;
                ValidateValues(nameof(ValueCri), 0, _valueCri, UpdateLightColourFilterHeader);
            }
        }

        /// <summary>
        /// Current choices per list. They start empty so that FillSearchCriteria never hands
        /// FilterService a null list before the first selection.
        /// </summary>
        private List<string> _selectedGroup1Elements = new List<string>();
        private List<string> _selectedGroup2Elements = new List<string>();
        private List<string> _selectedGroup3Elements = new List<string>();
        private List<string> _selectedGroup4Elements = new List<string>();
        private List<string> _selectedGroup5Elements = new List<string>();
        private List<string> _selectedGroup6Elements = new List<string>();
        private List<string> _selectedGroup7Elements = new List<string>();
        private List<string> _selectedGroup8Elements = new List<string>();
        private List<string> _selectedGroup9Elements = new List<string>();
        private List<string> _selectedGroup10Elements = new List<string>();
        private List<string> _selectedGroup11Elements = new List<string>();
        private List<string> _selectedGroup12Elements = new List<string>();
        private List<string> _selectedGroup13Elements = new List<string>();
        private List<string> _selectedGroup14Elements = new List<string>();
        private List<string> _selectedGroup15Elements = new List<string>();
        private List<string> _selectedGroup16Elements = new List<string>();
        private List<string> _selectedGroup17Elements = new List<string>();
        private List<string> _selectedGroup18Elements = new List<string>();
        private List<string> _selectedGroup19Elements = new List<string>();
        private List<string> _selectedGroup20Elements = new List<string>();
        private List<string> _selectedProductTypes = new List<string>();
        private List<string> _selectedApplications = new List<string>();
        private List<string> _selectedMountingTypes = new List<string>();
        private List<string> _selectedLampTypes = new List<string>();
        private List<string> _selectedSockets = new List<string>();
        private List<string> _selectedLightDistributions = new List<string>();
        private List<string> _selectedLightDistributionTypes = new List<string>();
        private List<string> _selectedShapes = new List<string>();
        private List<string> _selectedLabels = new List<string>();
        /// <summary>
        /// Maps each selected emergency property to its display text. Only the keys go into
        /// SearchCriteria, and only the entry count goes into the header.
        /// </summary>
        private Dictionary<EmergencyLightingProperty, string> _selectedEmergencyLighting = new Dictionary<EmergencyLightingProperty, string>();
        private List<string> _selectedEmergencyPowerSupplies = new List<string>();

        /// <summary>
        /// Builds the commands and the possibilities for the whole database but loads no filter
        /// lists; one of the InitializeFilterViewModel overloads has to follow before the panel
        /// shows anything.
        /// </summary>
        public FilterViewModel(DatabaseAccess databaseAccess, RegionController regionController, LocalizedConfiguration config, LoggingController loggingController)
        {
            _databaseAccess = databaseAccess;
            _regionController = regionController;
            _config = config;
            _loggingController = loggingController;
            InitializeCommands();

            _pip = new StandardProductInformationProvider();
            _searchPossibilities = _pip.GetProductInformation(_databaseAccess.Articles);
        }

        /// <summary>
        /// Enters text-search mode: _textSearchResult becomes the base list for Search, and the
        /// filter values are derived from those articles only.
        /// </summary>
        public void InitializeFilterViewModel(List<Article> articles)
        {
            _textSearchMode = true;
            _textSearchResult = articles;
            _searchPossibilities = _pip.GetProductInformation(articles);
            // BeginInvoke queues the display at Loaded priority on the current thread's
            // dispatcher. The result list therefore appears after this method has finished loading
            // and hiding the filters, not in the middle of it.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => InvokeShowResult(articles)));
            InitializeFilters();
            HideEmptyFilters();
        }

        /// <summary>
        /// Sets up the panel for normal mode. If a region other than the Translations.Region entry
        /// is selected, this leads to a deferred Search and region-specific filter values.
        /// Otherwise every article is shown, with the possibilities already held, which the
        /// constructor built from the whole database.
        /// </summary>
        public void InitializeFilterViewModel()
        {
            if (LoadArticlesFromLastSelectedRegion())
            {
                // Looks the region up by name. The possibilities come from that region's
                // UsedInArticles, while the queued Search filters the full database with the
                // region passed as a criterion.
                _searchPossibilities = _pip.GetProductInformation(_databaseAccess.Regions.FirstOrDefault(r => r.Name.Equals(_regionController.SelectedRegion)).UsedInArticles);
            }
            else
            {
                LoadAllArticles();
            }

            InitializeFilters();
            HideEmptyFilters();
        }

        /// <summary>
        /// Returns true after queueing Search when SelectedRegion differs from Translations.Region.
        /// The queued call runs only after InitializeFilters has set _initializing back to false,
        /// so it is not swallowed by the guard.
        /// </summary>
        private bool LoadArticlesFromLastSelectedRegion()
        {
            if (_regionController.SelectedRegion != Translations.Region)
            {
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)Search);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Queues the display of every article in the database, unfiltered, at Loaded priority.
        /// </summary>
        private void LoadAllArticles()
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() => InvokeShowResult(_databaseAccess.Articles)));
        }

        /// <summary>
        /// Reloads every section from _searchPossibilities. _initializing blocks Search while
        /// lists, thumbs and single choices are replaced, and is cleared again at the end.
        /// </summary>
        private void InitializeFilters()
        {
            _initializing = true;

            // Each Load*Filter replaces its section's bound list or slider limits and recomputes
            // its header from the current selections; none of them reads what another has loaded,
            // so their order carries no dependency.
            LoadGroup1Filter();
            LoadGroup2Filter();
            LoadGroup3Filter();
            LoadGroup4Filter();
            LoadGroup5Filter();
            LoadGroup6Filter();
            LoadGroup7Filter();
            LoadGroup8Filter();
            LoadGroup9Filter();
            LoadGroup10Filter();
            LoadGroup11Filter();
            LoadGroup12Filter();
            LoadGroup13Filter();
            LoadGroup14Filter();
            LoadGroup15Filter();
            LoadGroup16Filter();
            LoadGroup17Filter();
            LoadGroup18Filter();
            LoadGroup19Filter();
            LoadGroup20Filter();

            LoadApplicationAreaFilter();
            LoadMountingFilter();
            LoadLampTypeFilter();
            LoadSocketFilter();
            // The sliders get thumbs at the scope's rounded limits here, so after a reload they
            // span the whole scope.
            LoadPowerFilter();
            LoadLuminousFluxFilter();
            LoadLightColourFilter();
            LoadLightDistributionFilter();
            LoadCaseFilter();
            LoadSafetyFilter();
            LoadEmergencyFilter();

            _initializing = false;
        }

        /// <summary>
        /// Reads only _searchPossibilities and the configuration, never the selections. It must run
        /// after every change of scope so that exactly the sections with data are shown.
        /// </summary>
        private void HideEmptyFilters()
        {
            // A numbered group needs both at least one value in scope and a non-blank display name
            // in _config; if either is missing, the section collapses.
            Group1ExpanderVisibility = _searchPossibilities.Group1Names.Any() && !string.IsNullOrWhiteSpace(_config.Group1DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group2ExpanderVisibility = _searchPossibilities.Group2Names.Any() && !string.IsNullOrWhiteSpace(_config.Group2DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group3ExpanderVisibility = _searchPossibilities.Group3Names.Any() && !string.IsNullOrWhiteSpace(_config.Group3DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group4ExpanderVisibility = _searchPossibilities.Group4Names.Any() && !string.IsNullOrWhiteSpace(_config.Group4DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group5ExpanderVisibility = _searchPossibilities.Group5Names.Any() && !string.IsNullOrWhiteSpace(_config.Group5DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group6ExpanderVisibility = _searchPossibilities.Group6Names.Any() && !string.IsNullOrWhiteSpace(_config.Group6DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group7ExpanderVisibility = _searchPossibilities.Group7Names.Any() && !string.IsNullOrWhiteSpace(_config.Group7DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group8ExpanderVisibility = _searchPossibilities.Group8Names.Any() && !string.IsNullOrWhiteSpace(_config.Group8DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group9ExpanderVisibility = _searchPossibilities.Group9Names.Any() && !string.IsNullOrWhiteSpace(_config.Group9DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group10ExpanderVisibility = _searchPossibilities.Group10Names.Any() && !string.IsNullOrWhiteSpace(_config.Group10DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group11ExpanderVisibility = _searchPossibilities.Group11Names.Any() && !string.IsNullOrWhiteSpace(_config.Group11DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group12ExpanderVisibility = _searchPossibilities.Group12Names.Any() && !string.IsNullOrWhiteSpace(_config.Group12DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group13ExpanderVisibility = _searchPossibilities.Group13Names.Any() && !string.IsNullOrWhiteSpace(_config.Group13DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group14ExpanderVisibility = _searchPossibilities.Group14Names.Any() && !string.IsNullOrWhiteSpace(_config.Group14DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group15ExpanderVisibility = _searchPossibilities.Group15Names.Any() && !string.IsNullOrWhiteSpace(_config.Group15DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group16ExpanderVisibility = _searchPossibilities.Group16Names.Any() && !string.IsNullOrWhiteSpace(_config.Group16DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group17ExpanderVisibility = _searchPossibilities.Group17Names.Any() && !string.IsNullOrWhiteSpace(_config.Group17DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group18ExpanderVisibility = _searchPossibilities.Group18Names.Any() && !string.IsNullOrWhiteSpace(_config.Group18DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group19ExpanderVisibility = _searchPossibilities.Group19Names.Any() && !string.IsNullOrWhiteSpace(_config.Group19DisplayName) ? Visibility.Visible : Visibility.Collapsed;
            Group20ExpanderVisibility = _searchPossibilities.Group20Names.Any() && !string.IsNullOrWhiteSpace(_config.Group20DisplayName) ? Visibility.Visible : Visibility.Collapsed;

            // A single product type is not offered, whereas a single application is. The section's
            // expander hides only when both lists are hidden.
            ProductTypesVisibility = _searchPossibilities.ProductTypes.Count() > 1 ? Visibility.Visible : Visibility.Collapsed;
            ApplicationsVisibility = _searchPossibilities.Applications.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            ApplicationAreaExpanderVisibility = ProductTypesVisibility == Visibility.Collapsed && ApplicationsVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            MountingTypesVisibility = _searchPossibilities.MountingTypes.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            // InstallationDimensionsFilled treats a scope whose six installation bounds are all
            // zero as having no dimension data.
            InstallationDimensionsVisibility = InstallationDimensionsFilled() ? Visibility.Visible : Visibility.Collapsed;
            MountingExpanderVisibility = MountingTypesVisibility == Visibility.Collapsed && InstallationDimensionsVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            LampTypeExpanderVisibility = _searchPossibilities.LampTypes.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;

            // SocketsFilled also hides the socket section when its only value is
            // Translations.NoSocket.
            SocketExpanderVisibility = SocketsFilled() ? Visibility.Visible : Visibility.Collapsed;
            LightColourVisibility = _searchPossibilities.LightColours.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            // Hidden when the scope has no spread of colour temperatures, which also makes
            // FillSearchCriteria omit the temperature range.
            ColourTemperatureVisibility = ColourTemperatureFilled() ? Visibility.Visible : Visibility.Collapsed;

            LightDistributionsVisibility = _searchPossibilities.LightDistributions.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            LightDistributionTypesVisibility = _searchPossibilities.LightDistributionTypes.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            LightDistributionExpanderVisibility = LightDistributionsVisibility == Visibility.Collapsed && LightDistributionTypesVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            ShapesVisibility = _searchPossibilities.Shapes.Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
            DimensionsVisibility = DimensionsFilled() ? Visibility.Visible : Visibility.Collapsed;
            ShapeAndDimensionsExpanderVisibility = ShapesVisibility == Visibility.Collapsed && DimensionsVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            // IP, IK and labels each show as soon as the scope has one value, and the safety
            // expander hides only when all three lists are hidden.
            IpVisibility = _searchPossibilities.Ip.Any() ? Visibility.Visible : Visibility.Collapsed;
            IkVisibility = _searchPossibilities.Ik.Any() ? Visibility.Visible : Visibility.Collapsed;
            LabelsVisibility = _searchPossibilities.Labels.Any() ? Visibility.Visible : Visibility.Collapsed;
            SafetyExpanderVisibility = IpVisibility == Visibility.Collapsed && IkVisibility == Visibility.Collapsed && LabelsVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            // Emergency lists need at least two values to be shown, as product types do.
            EmergencyLightingVisibility = _searchPossibilities.EmergencyLighting.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            EmergencyPowerSupplyVisibility = _searchPossibilities.EmergencyPowerSupplies.Count() > 1 ? Visibility.Visible : Visibility.Collapsed;
            EmergencyExpanderVisibility = EmergencyLightingVisibility == Visibility.Collapsed && EmergencyPowerSupplyVisibility == Visibility.Collapsed ? Visibility.Collapsed : Visibility.Visible;

            // The visibilities and the efficacy and CRI limits raise no notification of their own,
            // and a lower bound loaded above the old upper one held its notification back. An
            // empty name tells the view to read every property again.
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// True when any of the six installation bounds differs from zero. For example, lengths 0
        /// to 0 and depths 0 to 0 with a width minimum of 40 still return true.
        /// </summary>
        private bool InstallationDimensionsFilled()
        {
            if (_searchPossibilities.InstallationLength.Min != 0 || _searchPossibilities.InstallationLength.Max != 0
                || _searchPossibilities.InstallationDepth.Min != 0 || _searchPossibilities.InstallationDepth.Max != 0
                || _searchPossibilities.InstallationWidth.Min != 0 || _searchPossibilities.InstallationWidth.Max != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The same any-nonzero test over the scope's length, width and height bounds.
        /// </summary>
        private bool DimensionsFilled()
        {
            if (_searchPossibilities.Length.Min != 0 || _searchPossibilities.Length.Max != 0
                                                     || _searchPossibilities.Width.Min != 0 || _searchPossibilities.Width.Max != 0
                                                     || _searchPossibilities.Height.Min != 0 || _searchPossibilities.Height.Max != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for an empty socket list and for a list holding only
        /// Translations.NoSocket. Two entries count as filled, even when one of them is NoSocket.
        /// </summary>
        private bool SocketsFilled()
        {
            if (_searchPossibilities.Sockets.Any())
            {
                if (_searchPossibilities.Sockets.Count() == 1 && _searchPossibilities.Sockets.First().Equals(Translations.NoSocket))
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// False when both limits are 0 or when they are equal; for example, 3000 to 3000 leaves
        /// nothing to choose. FillSearchCriteria then sends no colour temperature range at all.
        /// </summary>
        private bool ColourTemperatureFilled()
        {
            if ((_searchPossibilities.ColorTemperatures.Min == 0 && _searchPossibilities.ColorTemperatures.Max == 0)
                || _searchPossibilities.ColorTemperatures.Min == _searchPossibilities.ColorTemperatures.Max)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns every section to its unfiltered state for the current _searchPossibilities.
        /// searchOnReset only decides whether searches raised by the view, while expanders and
        /// lists are cleared, get through. The method itself never calls Search; ResetSearch shows
        /// results afterwards.
        /// </summary>
        public void ResetFilters(bool searchOnReset = true)
        {
            if (!searchOnReset)
            {
                _initializing = true;
            }

            Group1ExpanderExpanded = false;
            Group2ExpanderExpanded = false;
            Group3ExpanderExpanded = false;
            Group4ExpanderExpanded = false;
            Group5ExpanderExpanded = false;
            Group6ExpanderExpanded = false;
            Group7ExpanderExpanded = false;
            Group8ExpanderExpanded = false;
            Group9ExpanderExpanded = false;
            Group10ExpanderExpanded = false;
            Group11ExpanderExpanded = false;
            Group12ExpanderExpanded = false;
            Group13ExpanderExpanded = false;
            Group14ExpanderExpanded = false;
            Group15ExpanderExpanded = false;
            Group16ExpanderExpanded = false;
            Group17ExpanderExpanded = false;
            Group18ExpanderExpanded = false;
            Group19ExpanderExpanded = false;
            Group20ExpanderExpanded = false;
            ApplicationAreaExpanderExpanded = false;
            MountingExpanderExpanded = false;
            LampTypeExpanderExpanded = false;
            SocketExpanderExpanded = false;
            LightColourExpanderExpanded = false;
            LightDistributionExpanderExpanded = false;
            ShapeAndDimensionsExpanderExpanded = false;
            SafetyExpanderExpanded = false;
            EmergencyExpanderExpanded = false;

            // Selections are cleared before InitializeFilters runs, so the headers it recomputes
            // carry no counts.
            _selectedGroup1Elements = new List<string>();
            _selectedGroup2Elements = new List<string>();
            _selectedGroup3Elements = new List<string>();
            _selectedGroup4Elements = new List<string>();
            _selectedGroup5Elements = new List<string>();
            _selectedGroup6Elements = new List<string>();
            _selectedGroup7Elements = new List<string>();
            _selectedGroup8Elements = new List<string>();
            _selectedGroup9Elements = new List<string>();
            _selectedGroup10Elements = new List<string>();
            _selectedGroup11Elements = new List<string>();
            _selectedGroup12Elements = new List<string>();
            _selectedGroup13Elements = new List<string>();
            _selectedGroup14Elements = new List<string>();
            _selectedGroup15Elements = new List<string>();
            _selectedGroup16Elements = new List<string>();
            _selectedGroup17Elements = new List<string>();
            _selectedGroup18Elements = new List<string>();
            _selectedGroup19Elements = new List<string>();
            _selectedGroup20Elements = new List<string>();
            _selectedProductTypes = new List<string>();
            _selectedApplications = new List<string>();
            _selectedMountingTypes = new List<string>();
            _selectedLampTypes = new List<string>();
            _selectedSockets = new List<string>();
            _selectedLightDistributions = new List<string>();
            _selectedLightDistributionTypes = new List<string>();
            _selectedShapes = new List<string>();
            _selectedLabels = new List<string>();
            _selectedEmergencyLighting = new Dictionary<EmergencyLightingProperty, string>();
            _selectedEmergencyPowerSupplies = new List<string>();

            // Emptying the bound lists first removes everything the view shows before
            // InitializeFilters fills the lists again from the scope.
            Group1Elements = new List<string>();
            Group2Elements = new List<string>();
            Group3Elements = new List<string>();
            Group4Elements = new List<string>();
            Group5Elements = new List<string>();
            Group6Elements = new List<string>();
            Group7Elements = new List<string>();
            Group8Elements = new List<string>();
            Group9Elements = new List<string>();
            Group10Elements = new List<string>();
            Group11Elements = new List<string>();
            Group12Elements = new List<string>();
            Group13Elements = new List<string>();
            Group14Elements = new List<string>();
            Group15Elements = new List<string>();
            Group16Elements = new List<string>();
            Group17Elements = new List<string>();
            Group18Elements = new List<string>();
            Group19Elements = new List<string>();
            Group20Elements = new List<string>();
            ProductTypes = new List<string>();
            Applications = new List<string>();
            MountingTypes = new List<string>();
            LampTypes = new List<string>();
            Sockets = new List<string>();
            LightDistributions = new List<string>();
            LightDistributionTypes = new List<string>();
            Shapes = new List<string>();
            Labels = new List<string>();
            EmergencyLighting = new List<string>();
            EmergencyPowerSupplies = new List<string>();

            // InitializeFilters also puts "-" back into SelectedIp, SelectedIk and
            // SelectedLightColour and sets CRI to 0, which is why those single choices are not
            // cleared above.
            InitializeFilters();

            // InitializeFilters has just cleared the flag, so it is set again; otherwise each
            // dimension setter would search. Nulling the dimensions after the reload also lets
            // each setter recount the mounting and shape headers, which InitializeFilters computed
            // with the old dimension values.
            _initializing = true;
            SelectedInstallationLengthMin = null;
            SelectedInstallationLengthMax = null;
            SelectedInstallationWidthMin = null;
            SelectedInstallationWidthMax = null;
            SelectedInstallationDepthMin = null;
            SelectedInstallationDepthMax = null;
            SelectedLengthMin = null;
            SelectedLengthMax = null;
            SelectedWidthMin = null;
            SelectedWidthMax = null;
            SelectedHeightMin = null;
            SelectedHeightMax = null;
            _initializing = false;
        }


        /// <summary>
        /// Wires each command to its handler. Multi-select handlers take the selected items as
        /// their parameter, single-choice handlers take the chosen value, and the slider and reset
        /// commands discard theirs.
        /// </summary>
        private void InitializeCommands()
        {
            Group1SelectionChangedCommand = new RelayCommand(Group1SelectionChanged);
            Group2SelectionChangedCommand = new RelayCommand(Group2SelectionChanged);
            Group3SelectionChangedCommand = new RelayCommand(Group3SelectionChanged);
            Group4SelectionChangedCommand = new RelayCommand(Group4SelectionChanged);
            Group5SelectionChangedCommand = new RelayCommand(Group5SelectionChanged);
            Group6SelectionChangedCommand = new RelayCommand(Group6SelectionChanged);
            Group7SelectionChangedCommand = new RelayCommand(Group7SelectionChanged);
            Group8SelectionChangedCommand = new RelayCommand(Group8SelectionChanged);
            Group9SelectionChangedCommand = new RelayCommand(Group9SelectionChanged);
            Group10SelectionChangedCommand = new RelayCommand(Group10SelectionChanged);
            Group11SelectionChangedCommand = new RelayCommand(Group11SelectionChanged);
            Group12SelectionChangedCommand = new RelayCommand(Group12SelectionChanged);
            Group13SelectionChangedCommand = new RelayCommand(Group13SelectionChanged);
            Group14SelectionChangedCommand = new RelayCommand(Group14SelectionChanged);
            Group15SelectionChangedCommand = new RelayCommand(Group15SelectionChanged);
            Group16SelectionChangedCommand = new RelayCommand(Group16SelectionChanged);
            Group17SelectionChangedCommand = new RelayCommand(Group17SelectionChanged);
            Group18SelectionChangedCommand = new RelayCommand(Group18SelectionChanged);
            Group19SelectionChangedCommand = new RelayCommand(Group19SelectionChanged);
            Group20SelectionChangedCommand = new RelayCommand(Group20SelectionChanged);
            ProductTypeSelectionChangedCommand = new RelayCommand(ProductTypeSelectionChanged);
            ApplicationSelectionChangedCommand = new RelayCommand(ApplicationSelectionChanged);
            MountingTypeSelectionChangedCommand = new RelayCommand(MountingTypeSelectionChanged);
            LampTypeSelectionChangedCommand = new RelayCommand(LampTypeSelectionChanged);
            SocketSelectionChangedCommand = new RelayCommand(SocketSelectionChanged);
            LightColourSelectionChangedCommand = new RelayCommand(LightColourSelectionChanged);
            LightDistributionSelectionChangedCommand = new RelayCommand(LightDistributionSelectionChanged);
            LightDistributionTypeSelectionChangedCommand = new RelayCommand(LightDistributionTypeSelectionChanged);
            ShapeSelectionChangedCommand = new RelayCommand(ShapeSelectionChanged);
            IkSelectionChangedCommand = new RelayCommand(IkSelectionChanged);
            IpSelectionChangedCommand = new RelayCommand(IpSelectionChanged);
            LabelSelectionChangedCommand = new RelayCommand(LabelSelectionChanged);
            EmergencyLightingSelectionChangedCommand = new RelayCommand(EmergencyLightingSelectionChanged);
            EmergencyPowerSupplySelectionChangedCommand = new RelayCommand(EmergencyPowerSupplySelectionChanged);
            TotalPowerSelectionChangedCommand = new RelayCommand(param => { TotalPowerSelectionChanged(); });
            EfficacySelectionChangedCommand = new RelayCommand(param => { EfficacySelectionChanged(); });
            TotalFluxSelectionChangedCommand = new RelayCommand(param => { TotalFluxSelectionChanged(); });
            ColourTemperatureSelectionChangedCommand = new RelayCommand(param => { ColourTemperatureSelectionChanged(); });
            CriSelectionChangedCommand = new RelayCommand(param => { CriSelectionChanged(); });
            ResetCommand = new RelayCommand(param => { ResetSearch(); });
        }

        /// <summary>
        /// Clears all choices, shows every article of the selected region unfiltered, then raises
        /// ResetArticleSearch. In text-search mode it also leaves that mode, rebuilding the
        /// possibilities from the region's articles, because the filters it just reset were still
        /// based on the text-search result.
        /// </summary>
        public void ResetSearch()
        {
            ResetFilters();
            var currentArticles = GetArticlesFromSelectedRegion();
            // Outside text-search mode the possibilities are left as they are, so a caller that
            // changes scope must rebuild and hide the sections itself, as RegionSelectionChanged
            // does.
            if (_textSearchMode)
            {
                _searchPossibilities = _pip.GetProductInformation(currentArticles);
                InitializeFilters();
                HideEmptyFilters();
                _textSearchMode = false;
            }

            // The unfiltered list is handed over directly, without building a SearchCriteria.
            InvokeShowResult(currentArticles);
            InvokeResetArticleSearch();
        }

        /// <summary>
        /// The first Regions entry stands for the whole database; any other name is looked up in
        /// _databaseAccess.Regions, and that region's UsedInArticles is returned.
        /// </summary>
        public List<Article> GetArticlesFromSelectedRegion()
        {
            return _regionController.SelectedRegion.Equals(_regionController.Regions.First())
                ? _databaseAccess.Articles
                : _databaseAccess.Regions.FirstOrDefault(r => r.Name.Equals(_regionController.SelectedRegion)).UsedInArticles;
        }

        /// <summary>
        /// Filters the base list with every current choice and shows the result. The base is the
        /// text-search result in that mode and the whole database otherwise; the region is applied
        /// as a criterion rather than by narrowing the list beforehand.
        /// </summary>
        private void Search()
        {
            if (_initializing) return;
            var searchCriteria = FillSearchCriteria();
            // A new FilterService is created for each search, and this class keeps no instance
            // between searches.
            var filterService = new FilterService();
            var articlesToFilter = _textSearchMode ? _textSearchResult : _databaseAccess.Articles;
            var result = filterService.FilterArticles(articlesToFilter, searchCriteria);
            InvokeShowResult(result);
        }

        /// <summary>
        /// Packs all current choices into one SearchCriteria. The lists are passed as references to
        /// the current _selected lists, but the handlers always replace those lists rather than
        /// change them, so a criteria object stays as built after later selections.
        /// </summary>
        private SearchCriteria FillSearchCriteria()
        {
            // Region is empty when none is selected or the first, all-articles entry is. Dimension
            // pairs become Range objects, with nulls passed through for unset bounds. The single
            // choices are sent as stored, with "-" included. Colour temperature is null when
            // ColourTemperatureFilled is false. Emergency lighting contributes only its keys.
            var searchCriteria = new SearchCriteria()
            {
                Region = string.IsNullOrEmpty(_regionController.SelectedRegion)
                         || _regionController.SelectedRegion.Equals(_regionController.Regions.First())
                    ? string.Empty
                    : _regionController.SelectedRegion,
                Group1 = _selectedGroup1Elements,
                Group2 = _selectedGroup2Elements,
                Group3 = _selectedGroup3Elements,
                Group4 = _selectedGroup4Elements,
                Group5 = _selectedGroup5Elements,
                Group6 = _selectedGroup6Elements,
                Group7 = _selectedGroup7Elements,
                Group8 = _selectedGroup8Elements,
                Group9 = _selectedGroup9Elements,
                Group10 = _selectedGroup10Elements,
                Group11 = _selectedGroup11Elements,
                Group12 = _selectedGroup12Elements,
                Group13 = _selectedGroup13Elements,
                Group14 = _selectedGroup14Elements,
                Group15 = _selectedGroup15Elements,
                Group16 = _selectedGroup16Elements,
                Group17 = _selectedGroup17Elements,
                Group18 = _selectedGroup18Elements,
                Group19 = _selectedGroup19Elements,
                Group20 = _selectedGroup20Elements,
                ProductType = _selectedProductTypes,
                Application = _selectedApplications,
                MountingType = _selectedMountingTypes,
                InstallationLength = new Range(_selectedInstallationLengthMin, _selectedInstallationLengthMax),
                InstallationWidth = new Range(_selectedInstallationWidthMin, _selectedInstallationWidthMax),
                InstallationDepth = new Range(_selectedInstallationDepthMin, _selectedInstallationDepthMax),
                LampType = _selectedLampTypes,
                Socket = _selectedSockets,
                TotalPower = new Range<double>(_lowerValueTotalPower, _upperValueTotalPower),
                Efficacy = new Range<double>(_lowerValueEfficacy, _upperValueEfficacy),
                TotalFlux = new Range<double>(_lowerValueTotalFlux, _upperValueTotalFlux),
                LightColour = _selectedLightColour,
                ColourTemperature = ColourTemperatureFilled() ? new Range(_lowerValueColourTemperature, _upperValueColourTemperature) : null,
                Cri = _valueCri,
                DcLightDistribution = _selectedLightDistributions,
                LightDistributionType = _selectedLightDistributionTypes,
                Shape = _selectedShapes,
                Length = new Range(_selectedLengthMin, _selectedLengthMax),
                Width = new Range(_selectedWidthMin, _selectedWidthMax),
                Height = new Range(_selectedHeightMin, _selectedHeightMax),
                Ip = _selectedIp,
                Ik = _selectedIk,
                Label = _selectedLabels,
                EmergencyLightingProperties = _selectedEmergencyLighting.Keys.ToList(),
                EmergencyPowerSupply = _selectedEmergencyPowerSupplies,
            };
            return searchCriteria;
        }

        /// <summary>
        /// Raised with the article list to display: either a filter result or an unfiltered scope.
        /// </summary>
        public event Action<List<Article>> ShowResult;

        /// <summary>
        /// Copies the delegate to a local before the null check, so an unsubscription between the
        /// check and the call cannot leave a null to invoke. With no subscriber, the result is
        /// dropped.
        /// </summary>
        private void InvokeShowResult(List<Article> result)
        {
            var handler = ShowResult;
            if (handler != null)
            {
                handler(result);
            }
        }

        /// <summary>
        /// Raised by ResetSearch after the reset result has been shown.
        /// </summary>
        public event Action ResetArticleSearch;

        private void InvokeResetArticleSearch()
        {
            var handler = ResetArticleSearch;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Range guard used only by ValueCri: it notifies and refreshes a header only when
        /// lowerValue &lt;= upperValue. For CRI, (0, 80) does both and (0, -5) does neither.
        /// </summary>
        private void ValidateValues(string propertyName, double lowerValue, double upperValue, Action updateHeader)
        {
            if (lowerValue <= upperValue)
            {
                RaisePropertyChanged(propertyName);
                updateHeader();
            }
        }

        /// <summary>
        /// Notifies only when the pair is ordered; an out-of-order value stays stored and still
        /// reaches SearchCriteria, but the view is not told. Ints widen to double, so the colour
        /// temperature properties use this overload too.
        /// </summary>
        private void ValidateValues(string propertyName, double lowerValue, double upperValue)
        {
            if (lowerValue <= upperValue)
            {
                RaisePropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Copies the scope's group names into a new list and recomputes the header from the
        /// current selection; the same pattern repeats for all twenty groups.
        /// </summary>
        private void LoadGroup1Filter()
        {
            Group1Elements = _searchPossibilities.Group1Names.ToList();
            UpdateGroup1FilterHeader();
        }

        private void LoadGroup2Filter()
        {
            Group2Elements = _searchPossibilities.Group2Names.ToList();
            UpdateGroup2FilterHeader();
        }

        private void LoadGroup3Filter()
        {
            Group3Elements = _searchPossibilities.Group3Names.ToList();
            UpdateGroup3FilterHeader();
        }

        private void LoadGroup4Filter()
        {
            Group4Elements = _searchPossibilities.Group4Names.ToList();
            UpdateGroup4FilterHeader();
        }

        private void LoadGroup5Filter()
        {
            Group5Elements = _searchPossibilities.Group5Names.ToList();
            UpdateGroup5FilterHeader();
        }

        private void LoadGroup6Filter()
        {
            Group6Elements = _searchPossibilities.Group6Names.ToList();
            UpdateGroup6FilterHeader();
        }

        private void LoadGroup7Filter()
        {
            Group7Elements = _searchPossibilities.Group7Names.ToList();
            UpdateGroup7FilterHeader();
        }

        private void LoadGroup8Filter()
        {
            Group8Elements = _searchPossibilities.Group8Names.ToList();
            UpdateGroup8FilterHeader();
        }

        private void LoadGroup9Filter()
        {
            Group9Elements = _searchPossibilities.Group9Names.ToList();
            UpdateGroup9FilterHeader();
        }

        private void LoadGroup10Filter()
        {
            Group10Elements = _searchPossibilities.Group10Names.ToList();
            UpdateGroup10FilterHeader();
        }

        private void LoadGroup11Filter()
        {
            Group11Elements = _searchPossibilities.Group11Names.ToList();
            UpdateGroup11FilterHeader();
        }

        private void LoadGroup12Filter()
        {
            Group12Elements = _searchPossibilities.Group12Names.ToList();
            UpdateGroup12FilterHeader();
        }

        private void LoadGroup13Filter()
        {
            Group13Elements = _searchPossibilities.Group13Names.ToList();
            UpdateGroup13FilterHeader();
        }

        private void LoadGroup14Filter()
        {
            Group14Elements = _searchPossibilities.Group14Names.ToList();
            UpdateGroup14FilterHeader();
        }

        private void LoadGroup15Filter()
        {
            Group15Elements = _searchPossibilities.Group15Names.ToList();
            UpdateGroup15FilterHeader();
        }

        private void LoadGroup16Filter()
        {
            Group16Elements = _searchPossibilities.Group16Names.ToList();
            UpdateGroup16FilterHeader();
        }

        private void LoadGroup17Filter()
        {
            Group17Elements = _searchPossibilities.Group17Names.ToList();
            UpdateGroup17FilterHeader();
        }

        private void LoadGroup18Filter()
        {
            Group18Elements = _searchPossibilities.Group18Names.ToList();
            UpdateGroup18FilterHeader();
        }

        private void LoadGroup19Filter()
        {
            Group19Elements = _searchPossibilities.Group19Names.ToList();
            UpdateGroup19FilterHeader();
        }

        private void LoadGroup20Filter()
        {
            Group20Elements = _searchPossibilities.Group20Names.ToList();
            UpdateGroup20FilterHeader();
        }

        /// <summary>
        /// Product types and applications share one section and one combined header.
        /// </summary>
        private void LoadApplicationAreaFilter()
        {
            ProductTypes = _searchPossibilities.ProductTypes.ToList();
            Applications = _searchPossibilities.Applications.ToList();
            UpdateApplicationAreaFilterHeader();
        }

        private void LoadMountingFilter()
        {
            MountingTypes = _searchPossibilities.MountingTypes.ToList();
            UpdateMountingFilterHeader();
        }

        private void LoadLampTypeFilter()
        {
            LampTypes = _searchPossibilities.LampTypes.ToList();
            UpdateLampTypeFilterHeader();
        }

        private void LoadSocketFilter()
        {
            // Sockets may include Translations.NoSocket as an ordinary choosable entry; only
            // SocketsFilled treats it specially.
            Sockets = _searchPossibilities.Sockets.ToList();
            UpdateSocketFilterHeader();
        }

        private void LoadPowerFilter()
        {
            // A chained assignment gives ValueMin and the lower thumb the same rounded value. With
            // TotalPower.Min 3.4 and Max 57.1, the slider spans 3 to 58 with both thumbs at the
            // ends. The lower thumb is set before the upper one, so it is checked against the
            // previous scope's upper value.
            ValueMinTotalPower = LowerValueTotalPower = Math.Floor((double)_searchPossibilities.TotalPower.Min);
            ValueMaxTotalPower = UpperValueTotalPower = Math.Ceiling((double)_searchPossibilities.TotalPower.Max);
            // Efficacy is loaded here with power and uses the same rounding, but its limits raise
            // no notification until HideEmptyFilters signals every property.
            ValueMinEfficacy = LowerValueEfficacy = Math.Floor((double)_searchPossibilities.Efficacy.Min);
            ValueMaxEfficacy = UpperValueEfficacy = Math.Ceiling((double)_searchPossibilities.Efficacy.Max);
        }

        private void LoadLuminousFluxFilter()
        {
            // Flux limits are loaded like power: floor for the minimum, ceiling for the maximum,
            // and both thumbs at the ends.
            ValueMinTotalFlux = LowerValueTotalFlux = Math.Floor((double)_searchPossibilities.TotalFlux.Min);
            ValueMaxTotalFlux = UpperValueTotalFlux = Math.Ceiling((double)_searchPossibilities.TotalFlux.Max);
        }

        private void LoadLightColourFilter()
        {
            // "-" goes first as the no-choice entry. AddRange changes the list after the setter
            // has already notified with only "-" in it, so the default collection view is
            // refreshed to show the added colours.
            LightColours = new List<string>() { "-" };
            LightColours.AddRange(_searchPossibilities.LightColours);
            CollectionViewSource.GetDefaultView(LightColours).Refresh();
            SelectedLightColour = "-";
            // Temperatures are truncated to int, so 2700.9 becomes 2700, and both thumbs start at
            // the limits.
            ValueMinColourTemperature = LowerValueColourTemperature = (int)_searchPossibilities.ColorTemperatures.Min;
            ValueMaxColourTemperature = UpperValueColourTemperature = (int)_searchPossibilities.ColorTemperatures.Max;
            ValueMaxCri = _searchPossibilities.ColorRenderingIndex;
            // Zero means no CRI minimum; through ValidateValues this also rebuilds the light
            // colour header.
            ValueCri = 0;
            UpdateLightColourFilterHeader();
        }

        private void LoadLightDistributionFilter()
        {
            LightDistributions = _searchPossibilities.LightDistributions.ToList();
            LightDistributionTypes = _searchPossibilities.LightDistributionTypes.ToList();
            UpdateLightDistributionFilterHeader();
        }

        private void LoadCaseFilter()
        {
            Shapes = _searchPossibilities.Shapes.ToList();
            UpdateCaseFilterHeader();
        }

        private void LoadSafetyFilter()
        {
            // IP and IK follow the same "-" and refresh pattern as the light colours, each
            // starting with "-" selected; labels are a plain list with no placeholder.
            Ip = new List<string>() { "-" };
            Ip.AddRange(_searchPossibilities.Ip);
            CollectionViewSource.GetDefaultView(Ip).Refresh();
            SelectedIp = "-";
            Ik = new List<string>() { "-" };
            Ik.AddRange(_searchPossibilities.Ik);
            CollectionViewSource.GetDefaultView(Ik).Refresh();
            SelectedIk = "-";
            Labels = _searchPossibilities.Labels.ToList();
            UpdateSafetyFilterHeader();
        }

        private void LoadEmergencyFilter()
        {
            // The view receives only the display texts of the emergency properties;
            // EmergencyLightingSelectionChanged maps the chosen texts back to their keys.
            EmergencyLighting = _searchPossibilities.EmergencyLighting.Values.ToList();
            EmergencyPowerSupplies = _searchPossibilities.EmergencyPowerSupplies.ToList();
            UpdateEmergencyFilterHeader();
        }

        /// <summary>
        /// Switches the scope to the chosen region or, for the first entry, to the whole database.
        /// Text-search mode is left first, so ResetSearch skips its own rebuild. The possibilities
        /// are computed before ResetSearch, so its ResetFilters already reloads from the new scope.
        /// </summary>
        public void RegionSelectionChanged()
        {
            _textSearchMode = false;
            if (_regionController.SelectedRegion.Equals(_regionController.Regions.First()))
            {
                _searchPossibilities = _pip.GetProductInformation(_databaseAccess.Articles);
            }
            else
            {
                // Looks the region up by name, as GetArticlesFromSelectedRegion does.
                _searchPossibilities = _pip.GetProductInformation(
                    _databaseAccess.Regions.FirstOrDefault(r => r.Name.Equals(_regionController.SelectedRegion)).UsedInArticles);
            }

            ResetSearch();
            // Outside text-search mode ResetSearch hides no empty sections, so visibility is
            // refreshed here; InitializeFilters runs a second time on the same possibilities.
            InitializeFilters();
            HideEmptyFilters();
        }

        /// <summary>
        /// Stores the selected items, recounts the header and searches. The parameter must be an
        /// IList&lt;object&gt; of strings, because otherwise the cast or Cast&lt;string&gt; throws.
        /// The same shape repeats for every multi-select list below.
        /// </summary>
        private void Group1SelectionChanged(object values)
        {
            // ToList builds a new list rather than keeping the collection the view passed in, so
            // later changes to that collection do not reach the stored selection.
            _selectedGroup1Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup1FilterHeader();
            Search();
        }

        private void Group2SelectionChanged(object values)
        {
            _selectedGroup2Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup2FilterHeader();
            Search();
        }

        private void Group3SelectionChanged(object values)
        {
            _selectedGroup3Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup3FilterHeader();
            Search();
        }

        private void Group4SelectionChanged(object values)
        {
            _selectedGroup4Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup4FilterHeader();
            Search();
        }

        private void Group5SelectionChanged(object values)
        {
            _selectedGroup5Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup5FilterHeader();
            Search();
        }

        private void Group6SelectionChanged(object values)
        {
            _selectedGroup6Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup6FilterHeader();
            Search();
        }

        private void Group7SelectionChanged(object values)
        {
            _selectedGroup7Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup7FilterHeader();
            Search();
        }

        private void Group8SelectionChanged(object values)
        {
            _selectedGroup8Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup8FilterHeader();
            Search();
        }

        private void Group9SelectionChanged(object values)
        {
            _selectedGroup9Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup9FilterHeader();
            Search();
        }

        private void Group10SelectionChanged(object values)
        {
            _selectedGroup10Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup10FilterHeader();
            Search();
        }

        private void Group11SelectionChanged(object values)
        {
            _selectedGroup11Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup11FilterHeader();
            Search();
        }

        private void Group12SelectionChanged(object values)
        {
            _selectedGroup12Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup12FilterHeader();
            Search();
        }

        private void Group13SelectionChanged(object values)
        {
            _selectedGroup13Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup13FilterHeader();
            Search();
        }

        private void Group14SelectionChanged(object values)
        {
            _selectedGroup14Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup14FilterHeader();
            Search();
        }

        private void Group15SelectionChanged(object values)
        {
            _selectedGroup15Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup15FilterHeader();
            Search();
        }

        private void Group16SelectionChanged(object values)
        {
            _selectedGroup16Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup16FilterHeader();
            Search();
        }

        private void Group17SelectionChanged(object values)
        {
            _selectedGroup17Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup17FilterHeader();
            Search();
        }

        private void Group18SelectionChanged(object values)
        {
            _selectedGroup18Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup18FilterHeader();
            Search();
        }

        private void Group19SelectionChanged(object values)
        {
            _selectedGroup19Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup19FilterHeader();
            Search();
        }

        private void Group20SelectionChanged(object values)
        {
            _selectedGroup20Elements = ((IList<object>)values).Cast<string>().ToList();
            UpdateGroup20FilterHeader();
            Search();
        }

        private void ProductTypeSelectionChanged(object values)
        {
            // Both application-area lists update the same combined header, so picking a product
            // type also changes a count that includes applications.
            _selectedProductTypes = ((IList<object>)values).Cast<string>().ToList();
            UpdateApplicationAreaFilterHeader();
            Search();
        }

        private void ApplicationSelectionChanged(object values)
        {
            _selectedApplications = ((IList<object>)values).Cast<string>().ToList();
            UpdateApplicationAreaFilterHeader();
            Search();
        }

        private void MountingTypeSelectionChanged(object values)
        {
            // Updates the same mounting header that the installation dimension setters recount.
            _selectedMountingTypes = ((IList<object>)values).Cast<string>().ToList();
            UpdateMountingFilterHeader();
            Search();
        }

        private void LampTypeSelectionChanged(object values)
        {
            _selectedLampTypes = ((IList<object>)values).Cast<string>().ToList();
            UpdateLampTypeFilterHeader();
            Search();
        }

        private void SocketSelectionChanged(object values)
        {
            _selectedSockets = ((IList<object>)values).Cast<string>().ToList();
            UpdateSocketFilterHeader();
            Search();
        }

        private void LightColourSelectionChanged(object value)
        {
            // A null value keeps the previous colour but still refreshes the header and searches;
            // any other value is stored as its ToString text, "-" included.
            if (value != null)
            {
                _selectedLightColour = value.ToString();
            }

            UpdateLightColourFilterHeader();
            Search();
        }

        private void LightDistributionSelectionChanged(object values)
        {
            _selectedLightDistributions = ((IList<object>)values).Cast<string>().ToList();
            UpdateLightDistributionFilterHeader();
            Search();
        }

        private void LightDistributionTypeSelectionChanged(object values)
        {
            _selectedLightDistributionTypes = ((IList<object>)values).Cast<string>().ToList();
            UpdateLightDistributionFilterHeader();
            Search();
        }

        private void ShapeSelectionChanged(object values)
        {
            _selectedShapes = ((IList<object>)values).Cast<string>().ToList();
            UpdateCaseFilterHeader();
            Search();
        }

        private void IkSelectionChanged(object value)
        {
            // As with the light colour, a null IK keeps the previous choice while the header and
            // search still run.
            if (value != null) _selectedIk = value.ToString();
            UpdateSafetyFilterHeader();
            Search();
        }

        private void IpSelectionChanged(object value)
        {
            // A null IP likewise keeps the previous choice.
            if (value != null) _selectedIp = value.ToString();
            UpdateSafetyFilterHeader();
            Search();
        }

        private void LabelSelectionChanged(object values)
        {
            // Labels share the safety header with the IP and IK choices.
            _selectedLabels = ((IList<object>)values).Cast<string>().ToList();
            UpdateSafetyFilterHeader();
            Search();
        }

        private void EmergencyLightingSelectionChanged(object values)
        {
            var selectedEmergencyLighting = ((IList<object>)values).Cast<string>().ToList();
            // Every property whose display text matches a chosen item is taken, so two properties
            // sharing one text are both selected, while texts missing from the scope's map are
            // dropped.
            _selectedEmergencyLighting = _searchPossibilities.EmergencyLighting
                .Where(e => selectedEmergencyLighting.Contains(e.Value)).ToDictionary(x => x.Key, y => y.Value);
            UpdateEmergencyFilterHeader();
            Search();
        }

        private void EmergencyPowerSupplySelectionChanged(object values)
        {
            // Power supplies are kept as plain strings, unlike emergency lighting, which is mapped
            // to keys.
            _selectedEmergencyPowerSupplies = ((IList<object>)values).Cast<string>().ToList();
            UpdateEmergencyFilterHeader();
            Search();
        }

        /// <summary>
        /// The power, efficacy and flux sliders have no header of their own, so their handlers only
        /// search.
        /// </summary>
        private void TotalPowerSelectionChanged()
        {
            Search();
        }

        private void EfficacySelectionChanged()
        {
            Search();
        }

        private void TotalFluxSelectionChanged()
        {
            Search();
        }

        /// <summary>
        /// Refreshes the light colour header even though that header counts only the colour choice
        /// and CRI, not the temperature range.
        /// </summary>
        private void ColourTemperatureSelectionChanged()
        {
            UpdateLightColourFilterHeader();
            Search();
        }

        private void CriSelectionChanged()
        {
            UpdateLightColourFilterHeader();
            Search();
        }

        /// <summary>
        /// Shared by the six installation dimension setters: it notifies under the given name,
        /// recounts the mounting header, then searches.
        /// </summary>
        private void InstallationDimensionsValueChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
            UpdateMountingFilterHeader();
            Search();
        }

        /// <summary>
        /// Shared by the six case dimension setters; it updates the shape header instead of the
        /// mounting one.
        /// </summary>
        private void DimensionsValueChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
            UpdateCaseFilterHeader();
            Search();
        }

        /// <summary>
        /// Falls back to "Group1" when no display name is configured. HideEmptyFilters collapses
        /// such a group, but its header is still kept current.
        /// </summary>
        private void UpdateGroup1FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group1DisplayName)
                ? "Group1"
                : _config.Group1DisplayName;
            HeaderGroup1 = GetHeaderWithCount(name, _selectedGroup1Elements.Count);
        }

        private void UpdateGroup2FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group2DisplayName)
                ? "Group2"
                : _config.Group2DisplayName;
            HeaderGroup2 = GetHeaderWithCount(name, _selectedGroup2Elements.Count);
        }

        private void UpdateGroup3FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group3DisplayName)
                ? "Group3"
                : _config.Group3DisplayName;
            HeaderGroup3 = GetHeaderWithCount(name, _selectedGroup3Elements.Count);
        }

        private void UpdateGroup4FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group4DisplayName)
                ? "Group4"
                : _config.Group4DisplayName;
            HeaderGroup4 = GetHeaderWithCount(name, _selectedGroup4Elements.Count);
        }

        private void UpdateGroup5FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group5DisplayName)
                ? "Group5"
                : _config.Group5DisplayName;
            HeaderGroup5 = GetHeaderWithCount(name, _selectedGroup5Elements.Count);
        }

        private void UpdateGroup6FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group6DisplayName)
                ? "Group6"
                : _config.Group6DisplayName;
            HeaderGroup6 = GetHeaderWithCount(name, _selectedGroup6Elements.Count);
        }

        private void UpdateGroup7FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group7DisplayName)
                ? "Group7"
                : _config.Group7DisplayName;
            HeaderGroup7 = GetHeaderWithCount(name, _selectedGroup7Elements.Count);
        }

        private void UpdateGroup8FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group8DisplayName)
                ? "Group8"
                : _config.Group8DisplayName;
            HeaderGroup8 = GetHeaderWithCount(name, _selectedGroup8Elements.Count);
        }

        private void UpdateGroup9FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group9DisplayName)
                ? "Group9"
                : _config.Group9DisplayName;
            HeaderGroup9 = GetHeaderWithCount(name, _selectedGroup9Elements.Count);
        }

        private void UpdateGroup10FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group10DisplayName)
                ? "Group10"
                : _config.Group10DisplayName;
            HeaderGroup10 = GetHeaderWithCount(name, _selectedGroup10Elements.Count);
        }

        private void UpdateGroup11FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group11DisplayName)
                ? "Group11"
                : _config.Group11DisplayName;
            HeaderGroup11 = GetHeaderWithCount(name, _selectedGroup11Elements.Count);
        }

        private void UpdateGroup12FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group12DisplayName)
                ? "Group12"
                : _config.Group12DisplayName;
            HeaderGroup12 = GetHeaderWithCount(name, _selectedGroup12Elements.Count);
        }

        private void UpdateGroup13FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group13DisplayName)
                ? "Group13"
                : _config.Group13DisplayName;
            HeaderGroup13 = GetHeaderWithCount(name, _selectedGroup13Elements.Count);
        }

        private void UpdateGroup14FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group14DisplayName)
                ? "Group14"
                : _config.Group14DisplayName;
            HeaderGroup14 = GetHeaderWithCount(name, _selectedGroup14Elements.Count);
        }

        private void UpdateGroup15FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group15DisplayName)
                ? "Group15"
                : _config.Group15DisplayName;
            HeaderGroup15 = GetHeaderWithCount(name, _selectedGroup15Elements.Count);
        }

        private void UpdateGroup16FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group16DisplayName)
                ? "Group16"
                : _config.Group16DisplayName;
            HeaderGroup16 = GetHeaderWithCount(name, _selectedGroup16Elements.Count);
        }

        private void UpdateGroup17FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group17DisplayName)
                ? "Group17"
                : _config.Group17DisplayName;
            HeaderGroup17 = GetHeaderWithCount(name, _selectedGroup17Elements.Count);
        }

        private void UpdateGroup18FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group18DisplayName)
                ? "Group18"
                : _config.Group18DisplayName;
            HeaderGroup18 = GetHeaderWithCount(name, _selectedGroup18Elements.Count);
        }

        private void UpdateGroup19FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group19DisplayName)
                ? "Group19"
                : _config.Group19DisplayName;
            HeaderGroup19 = GetHeaderWithCount(name, _selectedGroup19Elements.Count);
        }

        private void UpdateGroup20FilterHeader()
        {
            string name = string.IsNullOrWhiteSpace(_config.Group20DisplayName)
                ? "Group20"
                : _config.Group20DisplayName;
            HeaderGroup20 = GetHeaderWithCount(name, _selectedGroup20Elements.Count);
        }

        /// <summary>
        /// Counts each chosen product type and application; two types and one application give a
        /// header with (3).
        /// </summary>
        private void UpdateApplicationAreaFilterHeader()
        {
            var count = _selectedProductTypes.Count + _selectedApplications.Count;
            HeaderApplicationArea = GetHeaderWithCount(Translations.ApplicationArea, count);
        }

        /// <summary>
        /// Each installation dimension counts once if either of its bounds is above zero, added to
        /// one per mounting type. Null bounds compare false, so length 100 to null, with width and
        /// depth unset and one mounting type, gives 2.
        /// </summary>
        private void UpdateMountingFilterHeader()
        {
            var count = _selectedMountingTypes.Count;
            if (_selectedInstallationLengthMin > 0 || _selectedInstallationLengthMax > 0)
            {
                count++;
            }
            if (_selectedInstallationWidthMin > 0 || _selectedInstallationWidthMax > 0)
            {
                count++;
            }
            if (_selectedInstallationDepthMin > 0 || _selectedInstallationDepthMax > 0)
            {
                count++;
            }
            HeaderMounting = GetHeaderWithCount(Translations.Mounting, count);
        }

        private void UpdateLampTypeFilterHeader()
        {
            var count = _selectedLampTypes.Count;
            HeaderLampType = GetHeaderWithCount(Translations.LampType, count);
        }

        private void UpdateSocketFilterHeader()
        {
            var count = _selectedSockets.Count;
            HeaderSocket = GetHeaderWithCount(Translations.Socket, count);
        }

        /// <summary>
        /// Counts at most two: a light colour other than "-" and a CRI above zero. The colour
        /// temperature range is not counted.
        /// </summary>
        private void UpdateLightColourFilterHeader()
        {
            var count = 0;
            if (!string.IsNullOrWhiteSpace(_selectedLightColour) && !_selectedLightColour.Equals("-"))
            {
                count++;
            }
            if (_valueCri > 0)
            {
                count++;
            }
            HeaderLightColour = GetHeaderWithCount(Translations.LightColour, count);
        }

        private void UpdateLightDistributionFilterHeader()
        {
            var count = _selectedLightDistributions.Count + _selectedLightDistributionTypes.Count;
            HeaderLightDistribution = GetHeaderWithCount(Translations.LightDistribution, count);
        }

        /// <summary>
        /// Same rule as the mounting header: one per shape, plus one for each of length, width and
        /// height that has a bound above zero.
        /// </summary>
        private void UpdateCaseFilterHeader()
        {
            var count = _selectedShapes.Count;
            if (_selectedLengthMin > 0 || _selectedLengthMax > 0)
            {
                count++;
            }
            if (_selectedWidthMin > 0 || _selectedWidthMax > 0)
            {
                count++;
            }
            if (_selectedHeightMin > 0 || _selectedHeightMax > 0)
            {
                count++;
            }
            HeaderShapeAndDimensions = GetHeaderWithCount(Translations.ShapeAndDimensions, count);
        }

        /// <summary>
        /// Counts each label, plus one each for an IK and an IP choice other than "-".
        /// </summary>
        private void UpdateSafetyFilterHeader()
        {
            var count = _selectedLabels.Count;
            if (!string.IsNullOrWhiteSpace(_selectedIk) && !_selectedIk.Equals("-"))
            {
                count++;
            }
            if (!string.IsNullOrWhiteSpace(_selectedIp) && !_selectedIp.Equals("-"))
            {
                count++;
            }
            HeaderSafety = GetHeaderWithCount(Translations.Safety, count);
        }

        /// <summary>
        /// Adds the number of selected emergency property keys to the number of selected power
        /// supplies.
        /// </summary>
        private void UpdateEmergencyFilterHeader()
        {
            var count = _selectedEmergencyLighting.Count + _selectedEmergencyPowerSupplies.Count;
            HeaderEmergency = GetHeaderWithCount(Translations.EmergencyLighting, count);
        }

        /// <summary>
        /// Appends the count in parentheses only when it is positive: ("X", 2) gives "X (2)", and a
        /// count of 0 leaves the name alone.
        /// </summary>
        private string GetHeaderWithCount(string displayName, int count)
        {
            return count > 0 ? $"{displayName} ({count})" : displayName;
        }
    }
}
