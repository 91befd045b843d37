using System.Collections;

namespace Obrotro.WI.ConfigModel.PNAClient.Session
{
    /// <summary>
    /// Basic unit representing squared area in the specific percentage of
    /// display area, the lower bound is arbitrarily decided
    /// </summary>
    public class Area
    {
        // The square area as a percentage of the display area on the client device
        private int percentage;

        /// <summary>
        /// No range check; the value is stored as given.
        /// </summary>
        public Area(int area)
        {
            percentage = area;
        }

        public int Percentage
        {
            get
            {
                return percentage;
            }
        }

        public static bool operator>(Area a, Area b)
        {
            return (a.Percentage > b.Percentage);
        }

        public static bool operator<(Area a, Area b)
        {
            return (a.Percentage < b.Percentage);
        }

        /// <summary>
        /// Both sides are dereferenced, so comparing with null throws NullReferenceException.
        /// </summary>
        public static bool operator==(Area a, Area b)
        {
            return (a.Percentage == b.Percentage);
        }

        public static bool operator!=(Area a, Area b)
        {
            return !(a.Percentage == b.Percentage);
        }

        /// <summary>
        /// Equality is by value, consistent with GetHashCode returning the percentage.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj is Area) && this == (Area)obj);
        }

        public override int GetHashCode()
        {
            return percentage;
        }
    }

    /// <summary>
    /// List the prefered windows area to use for Obrotro Sessions,
    /// list is stored in ascending order
    /// </summary>
    public class AreaList
    {
        // Percentages of possible area sizes as a percentage of the
        // display on the client device, this list is in ascending order
        ArrayList list;

        public AreaList()
        {
            list = new ArrayList();
        }

        /// <summary>
        /// Returns an area given an index on list location
        /// </summary>
        private Area this[int index]
        {
            get
            {
                return (Area)(list[index]);
            }
            // The setter inserts at the index and does not replace, shifting later items up.
            set
            {
                list.Insert(index, value);
            }
        }

        /// <summary>
        /// Returns the live list, so callers can cast it and break the ascending order.
        /// </summary>
        public IEnumerable List
        {
            get
            {
                return list;
            }
        }

        public void AddArea(int percentage)
        {
            int i = 0, count = list.Count;
            Area area = new Area(percentage);

            // Moves to the first entry not smaller than the new one, keeping the list ascending.
            while ((i < count) && (this[i] < area))
            {
                i++;
            }

            // Adding a percentage that is already present changes nothing.
            if ((i == count) || (this[i] != area))
            {
                this[i] = area;
            }
        }

        /// <summary>
        /// Removing a percentage that is not present changes nothing.
        /// </summary>
        public void RemoveArea(int percentage)
        {
            int i = 0, count = list.Count;
            Area area = new Area(percentage);

            while ((i < count) && (this[i] < area))
            {
                i++;
            }

            if ((i < count) && (area == this[i]))
            {
                list.RemoveAt(i);
            }
        }

        public void RemoveAllAreas()
        {
            list.Clear();
        }
    }

    /// <summary>
    /// A list with every option off reads as using the server default.
    /// </summary>
    public class Audio
    {
        // Note that initially all options are ON, by design.
        // These parameters are only turned off by the config change code,
        // when any audio setting WAS specified.
        public Audio()
        {
            Off = true;
            Low = true;
            Medium = true;
            High = true;
        }

        public bool UseServerDefault
        {
            get
            {
                // True only after all four options have been turned off.
                return !Off && !Low && !Medium && !High;
            }
        }

        public bool Off { get; set; }

        public bool Low { get; set; }

        public bool Medium { get; set; }

        public bool High { get; set; }
    }

    public class Color
    {
        // Note that initially all options are ON, by design.
        // These parameters are only turned off by the config change code,
        // when any color setting WAS specified.
        public Color()
        {
            Colors16 = true;
            Colors256 = true;
            HighColor = true;
            TrueColor = true;
        }

        public bool UseServerDefault
        {
            get
            {
                // True only after all four options have been turned off.
                return !Colors16 && !Colors256 && !HighColor && !TrueColor;
            }
        }

        public bool Colors16 { get; set; }

        public bool Colors256 { get; set; }

        public bool HighColor { get; set; }

        public bool TrueColor { get; set; }
    }

    /// <summary>
    /// Basic unit representing one square with its dimension in pixels
    /// </summary>
    public class Dimensions
    {
        private int width;
        private int height;

        public Dimensions(int w, int h)
        {
            width = w;
            height = h;
        }

        public int Width
        {
            get
            {
                return width;
            }
        }

        public int Height
        {
            get
            {
                return height;
            }
        }

        /// <summary>
        /// Width is compared first and height only breaks ties, so 800x600 is greater than
        /// 640x1000.
        /// </summary>
        public static bool operator>(Dimensions a, Dimensions b)
        {
            return (a.Width > b.Width) || ((a.Width == b.Width) && (a.Height > b.Height));
        }

        public static bool operator<(Dimensions a, Dimensions b)
        {
            return (a.Width < b.Width) || ((a.Width == b.Width) && (a.Height < b.Height));
        }

        public static bool operator==(Dimensions a, Dimensions b)
        {
            return (a.Width == b.Width) && (a.Height == b.Height);
        }

        public static bool operator!=(Dimensions a, Dimensions b)
        {
            return (a.Width != b.Width) || !(a.Height == b.Height);
        }

        public override bool Equals(object obj)
        {
            return ((obj is Dimensions) && this == (Dimensions)obj);
        }

        public override int GetHashCode()
        {
            // The XOR hash gives equal codes to swapped sizes, e.g. 640x480 and 480x640.
            return width ^ height;
        }
    }

    /// <summary>
    /// List the prefered window sizes to use for Obrotro Sessions,
    /// list is stored in ascending order
    /// </summary>
    public class DimensionsList
    {
        // Sizes sorted and will be sent in descending order
        private ArrayList list;

        public DimensionsList()
        {
            list = new ArrayList();

            // Five standard sizes are added in ascending order, which the sorted insert depends
            // on.
            list.Add(new Dimensions(640, 480));
            list.Add(new Dimensions(800, 600));
            list.Add(new Dimensions(1024, 768));
            list.Add(new Dimensions(1280, 1024));
            list.Add(new Dimensions(1600, 1200));
        }

        /// <summary>
        /// Returns a size dimension given a index of the list location
        /// </summary>
        private Dimensions this[int index]
        {
            get
            {
                return (Dimensions)(list[index]);
            }
            // The setter inserts at the index and does not replace.
            set
            {
                list.Insert(index, value);
            }
        }

        public IEnumerable List
        {
            get
            {
                return list;
            }
        }

        public void AddSize(int width, int height)
        {
            int i = 0, count = list.Count;
            Dimensions size = new Dimensions(width, height);

            // Entries are sorted by width and then height, so 800x500 goes before 800x600.
            while ((i < count) && (this[i] < size))
            {
                i++;
            }

            // A size that is already listed is not added twice.
            if ((i == count) || (this[i] != size))
            {
                this[i] = size;
            }
        }

        public void RemoveSize(int width, int height)
        {
            int i = 0, count = list.Count;
            Dimensions size = new Dimensions(width, height);

            while ((i < count) && (this[i] < size))
            {
                i++;
            }

            // Only an exact width and height match is removed.
            if ((i < count) && (size == this[i]))
            {
                list.RemoveAt(i);
            }
        }

        public void RemoveAllSizes()
        {
            list.Clear();
        }
    }

    /// <summary>
    /// A mode is a presentation window format, e.g. seamless VS full screen
    /// </summary>
    public class Mode
    {
        // Note that initially all options are ON, by design.
        // These parameters are only turned off by the config change code,
        // when any window mode setting WAS specified.
        public Mode()
        {
            Seamless = true;
            Fullscreen = true;
        }

        public bool Seamless { get; set; }

        public bool Fullscreen { get; set; }
    }

    /// <summary>
    /// Manages the configuration of a session, when launching a resource
    /// </summary>
    public class Session
    {
        public Session()
        {
            // Initial session parameters
            TemplateFile = "default.ica";
            // The template starts as "default.ica" and every option group starts with all choices
            // on.
            KeyPassthroughConfig = new TransparentKeyPassthrough();
            AudioConfig = new Audio();
            ColorConfig = new Color();
            WindowSizeConfig = new WindowSize();
            SpecialFolderRedirectionConfig = new SpecialFolderRedirection();
        }

        /// <summary>
        /// Indicate the presentation window format used
        /// </summary>
        public string TemplateFile
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies the location where Windows Key combinations are applied (e.g. ALT-TAB)
        /// </summary>
        public TransparentKeyPassthrough KeyPassthroughConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictates what audio quality settings can be used
        /// </summary>
        public Audio AudioConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// Dictates what color depth settings can be used
        /// </summary>
        public Color ColorConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// When in window screen mode, stores size dimensions of the Obrotro Session display window
        /// </summary>
        public WindowSize WindowSizeConfig
        {
            get;
            private set;
        }

        /// <summary>
        /// Set to alow special folders on client machines to redirect to the specified location on the server, when a session is launched.
        /// It should be achieved on the server by setting the correct policy's administratively.
        /// NOTE: This has NO effect on the generated ica unlike other properties of the session class.
        /// </summary>
        public SpecialFolderRedirection SpecialFolderRedirectionConfig
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Allow special folder on client machine to be redirected to server.
    /// </summary>
    public class SpecialFolderRedirection
    {
        public SpecialFolderRedirection()
        {
        }

        /// <summary>
        /// Set this indicate that end user can decide autoredirect his special folders on the client machine to server during session launching
        /// </summary>
        public bool Customizable
        {
            get;
            set;
        }

        /// <summary>
        /// Set this indicate that the default behaviour will be especially folder redirection from client machine to server
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Options to specify where on windows desktop, when in
    /// desktop/ windows full mode
    /// </summary>
    public class TransparentKeyPassthrough
    {
        public TransparentKeyPassthrough()
        {
            Local = true;
            Remote = true;
            FullScreenOnly = true;
        }

        public bool UseServerDefault
        {
            get
            {
                // True only when all three placements are off.
                return !Local && !Remote && !FullScreenOnly;
            }
        }

        public bool Local
        {
            get;
            set;
        }

        public bool Remote
        {
            get;
            set;
        }

        public bool FullScreenOnly
        {
            get;
            set;
        }
    }

    public class WindowSize
    {
        public WindowSize()
        {
            Areas = new AreaList();
            Sizes = new DimensionsList();
            Modes = new Mode();
        }

        /// <summary>
        /// Set to whether or not any session size aspect is to be user-changeable
        /// </summary>
        public bool Customizable
        {
            get;
            set;
        }

        /// <summary>
        /// Stores available window areas as a percentage of the client devices
        /// display area
        /// </summary>
        public AreaList Areas
        {
            // Unlike Sizes, this has a public setter, so the list can be replaced or set to null.
            get;
            set;
        }

        /// <summary>
        /// Stores available window dimensions in pixel dimensions
        /// </summary>
        public DimensionsList Sizes
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicate separately the availability of seamless and full
        /// screen modes 
        /// </summary>
        public Mode Modes
        {
            get;
            private set;
        }
    }
}
