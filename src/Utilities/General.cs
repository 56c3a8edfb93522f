using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Utilities;
using System.Data;

namespace Utilities
{
	/// <summary>
	/// An AList (auto list) is a List(T) with a copy constructor.
	/// </summary>
	/// <typeparam name="T">List type.</typeparam>
	[Serializable]
	public class AList<T> : List<T>
	{
		// Constructors
		/// <summary>
		/// The default constructor creates an empty list.
		/// </summary>
        public AList()
            : base()
        { 
        }

		/// <summary>
		/// This constructor creates a copy of an AList.
		/// </summary>
		/// <param name="t">The AList to copy from.</param>
		public AList(AList<T> t) : base(t) 
        { 
        }
    }


    /// <summary>
    /// Load cases modeling the affect of external forces and moments upon a structure.  [ASTME1264V12N11, 6.3.1]
    /// </summary>
    [Serializable]
    public class Load : ICloneable
    {
        /// <summary>
        /// Specifies the types of load cases.  [ASTME1264V12N11, 6.3.1]
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Dead loads, D, shall be the actual empty weight of the structure, including permanent attachments, as well as an estimate of the mass of any retained
            /// residue, attached wiring, visual display equipment, keyboards, etc.
            /// </summary>
            [System.ComponentModel.Description("Dead")]
            DEAD,
            /// <summary>
            /// Live loads, L, shall consist of the mass of those devices and material that is to be placed within the test section on a per load case basis.
            /// </summary>
            [System.ComponentModel.Description("Live")]
            LIVE,
            /// <summary>
            /// Snow loads, S, shall be included to represent anticipated climatic conditions.
            /// </summary>
            [System.ComponentModel.Description("Snow")]
            SNOW,
            /// <summary>
            /// Wind loads, W, shall be included as applicable to represent worst-case conditions expected to be experienced by an installation. Drag and uplift forces shall be considered additively.
            /// </summary>
            [System.ComponentModel.Description("Wind")]
            WIND,
            /// <summary>
            /// Lateral Earth loads, H, shall be included where a surrounding lateral earth weight is capable of resulting in a vertical load upon a structure.
            /// </summary>
            [System.ComponentModel.Description("Lateral earth")]
            LATERAL_EARTH,
            /// <summary>
            /// Earthquake loads, E, shall be applicable by virtue of the equipment's mass distribution.
            /// </summary>
            [System.ComponentModel.Description("Earthquake")]
            EARTHQUAKE,
            /// <summary>
            /// Storage loads, Lr, shall be applicable in cases where the storage of materials may be reasonably anticipated. ASCE 7-10 section 4.9
            /// </summary>
            [System.ComponentModel.Description("Storage")]
            STORAGE,
            /// <summary>
            /// Controlled fluid loads, F, shall be included to represent the mass of fluids due to deliberate filling and/or full discharges which occur in cases where the cells are partially filled. 
            /// The determination of weight should be based on a specific gravity of 1.0, unless otherwise specified by the purchaser.  ASTM F2097-07h Section 10.3.6.2*
            /// </summary>
            [System.ComponentModel.Description("Controlled fluid")]
            CONTROLLED_FLUIDS,
            /// <summary>
            /// Vertical Soil loads, S, shall be included where soil caused by snow or other air-borne particulates would be placed upon a structure in conjunction with the effects of other 
            /// loadings conditions previously defined.  ASTM F2097-07h Section 10.3.6.3*
            /// </summary>
            [System.ComponentModel.Description("Vertical soil")]
            VERTICAL_SOIL,
            /// <summary>
            /// Contraction/expansion effect loads, T, shall be considered in cases where non-uniform or significant heat exchange is anticipated.  ASTM F2097-07h Section 10.3.6.4
            /// </summary>
            [System.ComponentModel.Description("Contraction/Expansion")]
            CONTRACTION_EXPANSION,
            /// <summary>
            /// Uncategorized load.
            /// </summary>
            [System.ComponentModel.Description("")]
            NOT_CONSIDERED = -1,
            /// <summary>
            /// Number of load types.
            /// </summary>
            [System.ComponentModel.Description("")]
            NUMBER_OF = 10,
        };


        /// <summary>
        /// The shape of the load as it affects the structure.
        /// </summary>
        public enum Distribution
        {
            /// <summary>
            /// Point force.
            /// </summary>
            [System.ComponentModel.Description("Point load")]
            POINT,
            /// <summary>
            /// Line force, or equally distributed load (UDL) and varying distributed load.
            /// </summary>
            [System.ComponentModel.Description("Line load")]
            LINE,
            /// <summary>
            /// Moment
            /// </summary>
            [System.ComponentModel.Description("Moment (applied)")]
            MOMENT,
            /// <summary>
            /// Area load.
            /// </summary>
            [System.ComponentModel.Description("")]
            AREA = 3,
            /// <summary>
            /// Undefined load distribution.
            /// </summary>
            [System.ComponentModel.Description("")]
            NOT_CONSIDERED = -1,
            /// <summary>
            /// Number of load distributions.
            /// </summary>
            [System.ComponentModel.Description("")]
            NUMBER_OF = 4,
        };


        /// <summary>
        /// The orientation, direction, of the load relative to the structure.  The
        /// global direction, not strut-relative direction.
        /// </summary>
        public enum Orientation
        {
            /// <summary>
            /// ASD_ASTM: Perpendicular to the orientation of the strut in a spatial
            /// frame of reference being the same as the global frame, though always
            /// transverse.  Shear.
            /// </summary>
            [System.ComponentModel.Description("Transverse")]
            TRANSVERSE,
            /// <summary>
            /// ASD_ASTM: Along the length of the strut.
            /// </summary>
            [System.ComponentModel.Description("Axial")]
            AXIAL,
            /// <summary>
            /// ASD_ASTM: About the axis of the strut.
            /// </summary>
            [System.ComponentModel.Description("Torsional")]
            TORSIONAL,
            /// <summary>
            /// ASD_ASTM: Undefined orientation.
            /// </summary>
            [System.ComponentModel.Description("")]
            NOT_CONSIDERED = -1,
            /// <summary>
            /// ASD_ASTM: Number of orientations.
            /// </summary>
            [System.ComponentModel.Description("")]
            NUMBER_OF = 3,
        };


        /// <summary>
        /// The portion of a summing operation.
        /// </summary>
        public enum Extrema
        {
            /// <summary>
            /// ASD_ASTM: the first extreme, loading point, or spot.
            /// </summary>
            START,
            /// <summary>
            /// ASD_ASTM: the second extreme, loading point, or spot.
            /// </summary>
            END,
            /// <summary>
            /// ASD_ASTM: both extreme points, loading spots.
            /// </summary>
            BOTH_ENDS,
            /// <summary>
            /// ASD_ASTM: places holder.
            /// </summary>
            NOT_CONSIDERED = -1,
            /// <summary>
            /// ASD_ASTM: number of extreme types.
            /// </summary>
            NUMBER_OF = BOTH_ENDS,
        };

        private string m_strName = null;
        private Type m_iType;
        private Distribution m_iDistribution;
        private Orientation m_iOrientation;
        /// <summary>
        /// Two points indexed by START and END. The accessors read and write only the component
        /// along LoadDirection.
        /// </summary>
        private MVector[] m_apntLocationOnAssemblage = null;
        private MVector[] m_apntLocationOnStructure = null;
        /// <summary>
        /// On this struct, new MVector() leaves the coordinate array null. Every constructor
        /// replaces it by calling SwitchLoadDirection before the direction is read.
        /// </summary>
        private MVector m_vctDirection = new MVector();
        private LineForce[] m_audlMagnitude = null;
        private Force m_frcMagnitude = null;
        private Moment m_mmtMagnitude = null;
        private Distance m_lenRepeatingInterval = null;
        private double m_dLoadCombinationFactor;
        private int m_iLoadCombination;
        private double m_dProportionSustained;
        /// <summary>
        /// Kept as a plain double. Length returns it for point and moment loads, and
        /// UpdateMagnitude divides by it.
        /// </summary>
        private double m_lenBeamLength;
        private int m_nStorey = 0;
        private Distance m_lenEccentricity = null;

        /// <summary>
        /// Default load constructor.
        /// </summary>
        public Load()
        {
            // This call must come first, because the field initializer left m_vctDirection without
            // coordinates. The magnitudes stay null here, so StartMagnitude, Centroid and
            // UpdateMagnitude need them assigned before use.
            this.SwitchLoadDirection();
            this.m_apntLocationOnAssemblage = new MVector[2] { new MVector(0, 0, 0), new MVector(0, 0, 0) };
        }
        
        /// <summary>
        /// More detailed load constructor, including enumerated load type, direction, and load spread.
        /// Some loads are the same on each end.  Therefore, additionally, both ends need not be specified.  
        /// In the event the ends have different magnitudes, both ends will need to be specified.  
        /// The spot types will be propagated as necessary.
        /// </summary>
        /// <param name="strName">The name of the load case.</param>
        /// <param name="iType">The identifier portraying which load this is.</param> 
        /// <param name="iOrientation">Transverse, Axial, Torsional...</param>
        /// <param name="iDistribution">Concentrated, Varying...</param>
        /// <param name="lenStartLocation">The start location...</param>
        /// <param name="lenEndLoaction">The end location...</param>
        /// <param name="udlStartMagnitude">Intensity of load at the location specified in the startLocation parameter.  [asd_F2249_06e1, Figure 1 left]</param>
        /// <param name="udlEndMagnitude">Intensity of load at the location specified in the endLocation parameter.  [asd_F2249_06e1, Figure 1 left]</param>
        /// <param name="dProportionSustained">Percentage of load sustained.  [asd_F2249_06e1 Coefficient of duration of load, Table 1]</param>
        /// <param name="lenBeamLength">The beam length.  This is the unbraced length of the horizontal beam that this load will be applied upon, not the overall structure.  The unbraced length should allow for consideration of lateral restraint.</param>
        public Load(string strName, Type iType, Orientation iOrientation, Distribution iDistribution,
            Distance lenStartLocation, Distance lenEndLoaction,
            LineForce udlStartMagnitude, LineForce udlEndMagnitude,
            double dProportionSustained, double lenBeamLength)
        {
            int i_start_index = (int)Extrema.START;
            int i_end_index = (int)Extrema.END;

            // Distribution must be set before direction.
            this.m_iDistribution = iDistribution;
            // SwitchLoadDirection reads m_iOrientation, so the orientation has to be assigned
            // before that call.
            this.m_iOrientation = iOrientation;

            // Direction must be set before location.
            this.SwitchLoadDirection();

            // Load name.
            this.m_strName = strName;

            // Load type.
            this.m_iType = iType;

            // Location of the distribution spot within the whole structure.
            this.m_apntLocationOnAssemblage = new MVector[2] { new MVector(0, 0, 0), new MVector(0, 0, 0) };
            // Locations are written only into the component of the current direction: x for axial
            // loads, z otherwise. After a later direction change, StartLocation and EndLocation
            // read another component and return 0 until written again.
            Coordinate s = this.LoadDirection;
            this.m_apntLocationOnAssemblage[i_start_index][s] = lenStartLocation.Val;	// Start.
            this.m_apntLocationOnAssemblage[i_end_index][s] = lenEndLoaction.Val;		// End.


            // Load magnitude.

            this.m_audlMagnitude = new LineForce[2] { new LineForce(0), new LineForce(0) };
            this.m_audlMagnitude[i_start_index] = udlStartMagnitude;	    // Start magnitude.
            this.m_audlMagnitude[i_end_index] = udlEndMagnitude;	        // End magnitude.

            // Percent this load sustained.
            this.m_dProportionSustained = dProportionSustained;

            // Load eccentricity.
            this.m_lenEccentricity = new Distance(0);

            // Length of member connecting the supports to which this load is applied.
            this.m_lenBeamLength = lenBeamLength;

            // Point force and moment start at zero until UpdateMagnitude derives them.
            this.m_frcMagnitude = new Force(0);
            this.m_mmtMagnitude = new Moment(0);

        }

        /// <summary>
        /// Axial loads point along +x, and every other orientation along +z, which IsUplift treats
        /// as gravity. Calling this on an uplifting load turns it back to gravity.
        /// </summary>
        public void SwitchLoadDirection()
        {
            if (this.m_iOrientation == Orientation.AXIAL)
            {
                this.m_vctDirection = new MVector(1, 0, 0);
            }
            else
            {
                this.m_vctDirection = new MVector(0, 0, 1);
            }
        }

        /// <summary>
        /// Comparison for List.Sort that places larger magnitudes first. Axial loads are ranked by
        /// absolute point force, all others by signed start line intensity.
        /// </summary>
        public static int Compare_Load_PointMagnitude(Load load1, Load load2)
        {
            double f_load1 = load1.StartMagnitude.Val;
            double f_load2 = load2.StartMagnitude.Val;

            if (load1.LoadOrientation == Load.Orientation.AXIAL)
            {
                f_load1 = Math.Abs(load1.PointMagnitude.Val);
            }
            if (load2.LoadOrientation == Load.Orientation.AXIAL)
            {
                f_load2 = Math.Abs(load2.PointMagnitude.Val);
            }

            // The operands are swapped to sort in descending order. Magnitudes 5 and 3 give
            // 3.CompareTo(5) = -1, so the load of 5 goes first.
            return f_load2.CompareTo(f_load1);
        }

        /// <summary>
        /// load1.Name must be non-null, since a null name there throws. A null name on load2 sorts
        /// that load first.
        /// </summary>
        public static int Compare_Load_By_Name(Load load1, Load load2)
        {
            // a.CompareTo(b) < 0 if a < b
            // a.CompareTo(b) = 0 if a = b
            // a.CompareTo(b) > 0 if a > b
            return load1.Name.CompareTo(load2.Name);
        }

        /// <summary>
        /// Point loads sort after every other distribution. Loads with the same name are ordered by
        /// start location, largest first, and otherwise by name in ascending order. Two different
        /// non-point distributions compare as equal even when their names differ, and List.Sort is
        /// unstable, so their order is not fixed.
        /// </summary>
        public static int Compare_Load_By_Location_Name(Load load1, Load load2)
        {
            // If the loads are in different distribution levels, 
            if (load1.LoadDistribution != load2.LoadDistribution)
            {
                // and load1 is a point load,
                if (load1.LoadDistribution == Load.Distribution.POINT)
                {
                    // load1 goes after, keep load2 before load1
                    return 1;
                }
                // and load2 is a point load,
                if (load2.LoadDistribution == Load.Distribution.POINT)
                {
                    // load2 goes after, keep load1 before load2.
                    return -1;
                }
                // and neither is a point load,
                // then return as same, as you this method cannot decide.
                return 0;
            }

            // The loads are in the same distribution type.
            double f_startLocationDifference = load1.StartLocation.Val - load2.StartLocation.Val;
            // If both loads have the same name, compare their start locations.
            if (load1.Name.CompareTo(load2.Name) == 0)
            {
                // The load further along the structure goes first.
                if (Arithmetic.IsNegative(f_startLocationDifference))
                {
                    // Start locations 2 and 5 give a difference of -3, so load1 at 2 sorts after
                    // load2 at 5.
                    return 1;
                }
                else if (Arithmetic.IsPositive(f_startLocationDifference))
                {
                    return -1;
                }
                else 
                {
                    // Differences that Arithmetic counts as neither negative nor positive leave
                    // the two loads equal.
                    return 0;
                }
            }

            // If the names differ, compare the names.
            return load1.Name.CompareTo(load2.Name);
        }

		#region Accessors and Mutators


		/// <summary>
		/// Gets and sets the name of the load as given to the UI by the user.
		/// </summary>
		public string Name
		{
            get
            {
                return this.m_strName;
            }
            set
            {
                this.m_strName = value;
            }
		}


		/// <summary>
		/// Gets and sets the enumerated ASTM load type, dead, snow, wind...
		/// </summary>
		public Type LoadType
		{
            get
            {
                return this.m_iType;
            }
            set
            {
                this.m_iType = value;
            }
		}


		/// <summary>
		/// Gets and sets the load distribution spread, uniform, linear...
		/// </summary>
		public Distribution LoadDistribution
		{
            get
            {
                return this.m_iDistribution;
            }
            set
            {
                this.m_iDistribution = value;
            }
		}


		/// <summary>
		/// Gets and sets the load orientation, transverse, axial, torsional...
		/// </summary>
		public Orientation LoadOrientation
		{
            get
            {
                return this.m_iOrientation;
            }
            set
            {
                this.m_iOrientation = value;
            }
		}
        
        /// <summary>
        /// Gets and sets the active load direction, perpendicular to the span of the strut, along the strut axis...
        /// </summary>
        public Coordinate LoadDirection
        {
            // Returns the first axis whose component is 1. The x and y components must be exactly
            // +1, while z accepts either sign so that uplifting loads still report Z_DIR. Any
            // other vector gives NOT_CONSIDERED.
            get
            {
                // The default direction.
                Coordinate s = Coordinate.NOT_CONSIDERED;

                // If the direction is true in the x axis, the load is axial.
                if (Arithmetic.Equals(this.m_vctDirection.x, 1))
                {
                    s = Coordinate.X_DIR;
                }
                // Else if the direction is true in y.
                else if (Arithmetic.Equals(this.m_vctDirection.y, 1))
                {
                    s = Coordinate.Y_DIR;
                }
                // Else if the direction is true in z.
                else if (Arithmetic.Equals(Math.Abs(this.m_vctDirection.z), 1))
                {
                    s = Coordinate.Z_DIR;
                }

                // The load direction.
                return s;
            }
            set
            {
                // A unit vector along the axis; a load along z keeps its uplift.
                bool b_isUplift = this.IsUplift;
                // Uplift is read before this reset, because zeroing the vector loses the sign of
                // z.
                this.m_vctDirection = new MVector(0, 0, 0);
                // Any other coordinate leaves the zero vector. LoadDirection then reports
                // NOT_CONSIDERED and IsUplift is false.
                if (value == Coordinate.X_DIR)
                {
                    this.m_vctDirection.x = 1;
                }
                else if (value == Coordinate.Y_DIR)
                {
                    this.m_vctDirection.y = 1;
                }
                else if (value == Coordinate.Z_DIR)
                {
                    this.m_vctDirection.z = b_isUplift ? -1 : 1;
                }
            }
        }


        /// <summary>
        /// Gets and sets the load start location along the load direction.
        /// </summary>
        public Distance StartLocation
        {
            get
            {
                int i_startloads = (int)Extrema.START;

                Coordinate s = this.LoadDirection;
                return new Distance(this.m_apntLocationOnAssemblage[i_startloads][s]);
            }
            set
            {
                int i_startloads = (int)Extrema.START;

                Coordinate s = this.LoadDirection;
                this.m_apntLocationOnAssemblage[i_startloads][s] = value;
            }

        }


        /// <summary>
        /// Gets and sets the load end location along the load direction.
        /// </summary>
        public Distance EndLocation
        {
            get
            {
                int i_endloads = (int)Extrema.END;

                Coordinate s = this.LoadDirection;
                return new Distance(this.m_apntLocationOnAssemblage[i_endloads][s]);
            }
            set
            {
                int i_endloads = (int)Extrema.END;

                Coordinate s = this.LoadDirection;
                this.m_apntLocationOnAssemblage[i_endloads][s] = value;
            }
        }


        /// <summary>
        /// Point and moment loads report the beam length, not the span between their ends. Other
        /// distributions give end minus start: start 1.0 and end 3.5 give 2.5. An end before the
        /// start gives a negative length.
        /// </summary>
        public Distance Length
        {
            get
            {
                if (this.m_iDistribution == Distribution.POINT || this.m_iDistribution == Distribution.MOMENT)
                {
                    return new Distance(this.m_lenBeamLength);
                }

                Coordinate s = this.LoadDirection;

                int i_startloads = (int)Extrema.START;
                double f_start = this.m_apntLocationOnAssemblage[i_startloads][s];

                int i_endloads = (int)Extrema.END;
                double f_end = this.m_apntLocationOnAssemblage[i_endloads][s];

                return new Distance(f_end - f_start);
            }
        }


        public Distance Centroid
        {
            get
            {
                Coordinate s = this.LoadDirection;

                int i_startloads = (int)Extrema.START;
                double loc_s = this.m_apntLocationOnAssemblage[i_startloads][s];
                
                int i_endloads = (int)Extrema.END;
                double loc_e = this.m_apntLocationOnAssemblage[i_endloads][s];

                double f_X_Bar_LENGTH = 0.0;
                
                double loc_L = loc_e - loc_s;
                double f_Startload = this.m_audlMagnitude[i_startloads];
                double f_Endload = this.m_audlMagnitude[i_endloads];
                // With both intensities zero the result is 0, not the start location.
                if (!Arithmetic.IsZero(f_Startload) || !Arithmetic.IsZero(f_Endload))
                {
                    // This is the centroid of a trapezoid, measured from the start. Equal
                    // intensities give L/2. Start 0, end 6, s = 1 and L = 3 give 1 + 12/18 × 3 =
                    // 3. Intensities summing to zero, such as 4 and -4, make the denominator zero.
                    f_X_Bar_LENGTH = loc_s + (f_Startload + 2 * f_Endload) / (3 * (f_Startload + f_Endload)) * loc_L;
                }

                return new Distance(f_X_Bar_LENGTH);
            }
        }


        /// <summary>
        /// Gets and sets the assignment of a uniform distributed load throughout the test item.
        /// </summary>
        public LineForce UniformMagnitude
        {
            get
            {
                LineForce udl = null;
                // Returns null whenever the two ends differ, so callers must handle a null
                // intensity.
                if (Arithmetic.Equals(this.m_audlMagnitude[(int)Extrema.START], this.m_audlMagnitude[(int)Extrema.END]))
                {
                    udl = this.m_audlMagnitude[(int)Extrema.START];
                }
                return udl;
            }
            set
            {
                this.m_audlMagnitude[(int)Extrema.START] = value;
                // The end gets a clone, so changing one end's object does not change the other.
                // The value must be non-null.
                this.m_audlMagnitude[(int)Extrema.END] = (LineForce)value.Clone();
            }
        }
        

        public Force PointMagnitude
        {
            get
            {
                return this.m_frcMagnitude;
            }
            set
            {
                this.m_frcMagnitude = value;
            }
        }


        public Moment MomentMagnitude
        {
            get
            {
                return this.m_mmtMagnitude;
            }
            set
            {
                this.m_mmtMagnitude = value;
            }
        }


        /// <summary>
        /// Gets and sets the start magnitude of a load.
        /// </summary>
        public LineForce StartMagnitude
        {
            get
            {
                return this.m_audlMagnitude[(int)Extrema.START];
            }
            set
            {
                this.m_audlMagnitude[(int)Extrema.START] = value;
            }
        }


        /// <summary>
        /// Gets and sets the end magnitude of a load.
        /// </summary>
        public LineForce EndMagnitude
        {
            get
            {
                return this.m_audlMagnitude[(int)Extrema.END];
            }
            set
            {
                this.m_audlMagnitude[(int)Extrema.END] = value;
            }
        }


        /// <summary>
        /// Gets and sets a flag which determines if a distribution is repeating.
        /// A distribution is repeating when a repeating interval is assigned; setting the flag
        /// to false clears the interval.
        /// </summary>
        public bool IsRepeating
        {
            get
            {
                bool b_isRepeating = false;
                if (this.m_lenRepeatingInterval != null)
                {
                    b_isRepeating = true;
                }
                return b_isRepeating;
            }
            set
            {
                // Setting true has no effect; a load becomes repeating only by assigning
                // RepeatingInterval.
                if (value == false)
                {
                    this.m_lenRepeatingInterval = null;
                }
            }
        }


        /// <summary>
        /// Gets and sets the length on the structure traversed to within which to insert a next load repetition.
        /// </summary>
        public Distance RepeatingInterval
        {
            get
            {
                return this.m_lenRepeatingInterval;
            }
            set
            {
                this.m_lenRepeatingInterval = value;
            }
        }


        /// <summary>
        /// Gets and sets the eccentricity associated with this load, as applicable.
        /// </summary>
        public Distance Eccentricity
        {
            get
            {
                // Created on demand, so this getter never returns null, even after null was
                // assigned.
                if (this.m_lenEccentricity == null)
                {
                    this.m_lenEccentricity = new Distance(0);
                }
                return this.m_lenEccentricity;
            }
            set
            {
                this.m_lenEccentricity = value;
            }
        }


        /// <summary>
        /// Determines if this load has an eccentricity associated with it.
        /// </summary>
        public bool IsEccentric
        {
            get
            {
                return !Arithmetic.IsZero(this.Eccentricity.Val);
            }
        }


        /// <summary>
        /// Gets and sets the load combination (LRFD/LFD) factor.  [asd_F2249_06e1 Table 1]
        /// </summary>
        public double LoadCombinationFactor
        {
            get
            {
                return this.m_dLoadCombinationFactor;
            }
            set
            {
                this.m_dLoadCombinationFactor = value;
            }
        }


        /// <summary>
        /// Gets and sets a flag which determines if a load will be considered
        /// for (LRFD/LFD) load combinations.
        /// </summary>
        public int IsInLoadCombination
        {
            get
            {
                return this.m_iLoadCombination;
            }
            set
            {
                this.m_iLoadCombination = value;
            }
        }


        /// <summary>
        /// Gets and sets the direction of uplift by negating that of traditional gravity, D,
        /// where a positive magnitude value indicates a gravity direction in the negative z-direction.
        /// A negative magnitude acting upon a gravity load indicates uplift.
        /// A negative magnitude acting upon an already uplifting load indicates gravity.
        /// </summary>
        public bool IsUplift
        {
            get
            {
                bool b_isUplift = false;
                if (Arithmetic.IsNegative(this.m_vctDirection.z))
                {
                    b_isUplift = true;
                }
                return b_isUplift;
            }
            set
            {
                // Flips z only when its sign disagrees with the request. When the direction lies
                // along x or y, z is 0 and neither branch changes anything.
                bool b_isDownward = Arithmetic.IsPositive(this.m_vctDirection.z);
                if (value == true)
                {
                    if (b_isDownward)
                    {
                        this.m_vctDirection.z *= -1;
                    }
                }
                else if (this.IsUplift)
                {
                    this.m_vctDirection.z *= -1;
                }
            }
        }


        /// <summary>
        /// Gets and sets the property describing whether or not a load is axial to the orientation of the structure, effectively stating if the load is perpendicular to the strut.
        /// At the present time, there isn't a strut, which means axial is really torsional.  Eventually, torsion will be added because of the axial type loads that corkscrew.
        /// </summary>
        public bool IsAxial
        {
            get
            {
                bool b_isAxial = false;
                if (this.m_iOrientation == Orientation.AXIAL)
                {
                    b_isAxial = true;
                }
                return b_isAxial;
            }
            set
            {
                // Setting true changes only the orientation, not m_vctDirection; call
                // SwitchLoadDirection for the direction to follow. Setting false does nothing.
                if (value == true)
                {
                    this.m_iOrientation = Orientation.AXIAL;
                }
            }
        }


        /// <summary>
        /// Gets and sets the percentage of duration sustained by a load, [cf. Table 1, asd....].
        /// </summary>
        public double PercentSustained
        {
            get
            {
                // Stored as a fraction: 0.75 reads as 75, and assigning 75 stores 0.75.
                return this.m_dProportionSustained * 100;
            }
            set
            {
                this.m_dProportionSustained = value / 100;
            }
        }


        /// <summary>
        /// Gets and sets the storey within which the load lies, [cf. ASCE 7-10 12.8.7.3 Vertical Distribution of Force]
        /// </summary>
        public int Storey
        {
            get
            {
                return this.m_nStorey;
            }
            set
            {
                this.m_nStorey = value;
            }
        }
        #endregion
        #region methods

		/// <summary>
		/// Gets the line magnitude of this load at the given extreme.
		/// </summary>
        public LineForce GetMagnitude(Extrema iExtrema)
        {
            // iExtrema must be START or END. BOTH_ENDS and NUMBER_OF both equal 2 and index past
            // the two-element array.
            return this.m_audlMagnitude[(int)iExtrema];
        }

        /// <summary>
        /// Linearly interpolates the line intensity between the start and end locations; spots
        /// outside that range give 0. Locations 0 and 4 with intensities 2 and 10 give 4 at spot 1.
        /// </summary>
        public double InterploateMagnitude(double fLoadSpot)
        {
            double f_start = this.StartLocation;
            double f_end = this.EndLocation;

            if (false == Arithmetic.InRange(fLoadSpot, f_start, f_end))
            {
                return 0;
            }
            else
            {
                // object.Equals on boxed doubles matches only exact values. When start and end are
                // equal, a spot there takes this branch instead of dividing by zero.
                if (Equals(f_start, fLoadSpot))
                {
                    return this.StartMagnitude.Val;
                }
                else if (Equals(f_end, fLoadSpot))
                {
                    return this.EndMagnitude.Val;
                }
                else
                {
                    // https://math.stackexchange.com/questions/1576731/interpolate-between-two-values
                    return ((fLoadSpot - f_start) / (f_end - f_start)) * (this.EndMagnitude.Val - this.StartMagnitude.Val) + this.StartMagnitude.Val;
                }
            }
        }

		/// <summary>
        /// Sets the magnitude of this load at the given extreme.
		/// </summary>
        public void SetMagnitude(LineForce udl, Extrema iExtrema)
        {
            // Same index rule as GetMagnitude.
            this.m_audlMagnitude[(int)iExtrema] = udl;
        }


        /// <summary>
        /// Gets the location of a particular load extreme.
        /// </summary>
        /// <param name="iExtrema">The extreme whos location to return.</param>
        /// <returns>The magnitude of a location.</returns>
        public Value GetLocation(Extrema iExtrema)
        {
            Coordinate s = this.LoadDirection;
            // Same index rule as GetMagnitude; only the component along LoadDirection is returned.
            return new Value(this.m_apntLocationOnAssemblage[(int)iExtrema][s]);
        }


        /// <summary>
        /// Sets the location, on the test spool, of a load.
        /// </summary>
        public void SetLocation(Value val, Extrema iExtrema)
        {
            Coordinate s = this.LoadDirection;
            this.m_apntLocationOnAssemblage[(int)iExtrema][s] = val;
        }
        #endregion
        /// <summary>
        /// Deep copy the load object.
        /// </summary>
        public object Clone()
        {
            // The default constructor supplies a direction and zero locations, which the copies
            // below replace. A null source location array therefore clones as two zero vectors.
            Load loa = new Load();

            loa.m_strName = this.m_strName;
            loa.m_iType = this.m_iType;
            loa.m_iDistribution = this.m_iDistribution;
            loa.m_iOrientation = this.m_iOrientation;
            if (this.m_apntLocationOnAssemblage != null)
            {
                loa.m_apntLocationOnAssemblage = new MVector[2];
                for (int i = 0; i < 2; i++)
                {
                    // MVector is a struct around an array, so assigning it would share coordinates
                    // with the source. New vectors keep the copy independent, but they take the
                    // default distance unit rather than the source unit.
                    loa.m_apntLocationOnAssemblage[i] = new MVector(
                        this.m_apntLocationOnAssemblage[i].x, this.m_apntLocationOnAssemblage[i].y, this.m_apntLocationOnAssemblage[i].z
                        );
                }
            }
            if (this.m_apntLocationOnStructure != null)
            {
                loa.m_apntLocationOnStructure = new MVector[2];
                for (int i = 0; i < 2; i++)
                {
                    loa.m_apntLocationOnStructure[i] = new MVector(
                        this.m_apntLocationOnStructure[i].x, this.m_apntLocationOnStructure[i].y, this.m_apntLocationOnStructure[i].z
                        );
                }
            }
            loa.m_vctDirection = new MVector(this.m_vctDirection.x, this.m_vctDirection.y, this.m_vctDirection.z);
            if (this.m_audlMagnitude != null)
            {
                loa.m_audlMagnitude = new LineForce[2];
                for (int i = 0; i < 2; i++)
                {
                    // Both magnitude entries must be non-null when the array exists.
                    loa.m_audlMagnitude[i] = (LineForce)this.m_audlMagnitude[i].Clone();
                }
            }
            if (this.m_frcMagnitude != null)
            {
                loa.m_frcMagnitude = (Force)this.m_frcMagnitude.Clone();
            }
            if (this.m_mmtMagnitude != null)
            {
                loa.m_mmtMagnitude = (Moment)this.m_mmtMagnitude.Clone();
            }
            if (null != this.m_lenRepeatingInterval)
            {
                loa.m_lenRepeatingInterval = (Distance)this.m_lenRepeatingInterval.Clone();
            }
            if (null != this.m_lenEccentricity)
            {
                loa.m_lenEccentricity = (Distance)this.m_lenEccentricity.Clone();
            }
            loa.m_dLoadCombinationFactor = this.m_dLoadCombinationFactor;
            loa.m_iLoadCombination = this.m_iLoadCombination;
            loa.m_dProportionSustained = this.m_dProportionSustained;
            loa.m_lenBeamLength = this.m_lenBeamLength;
            loa.m_nStorey = this.m_nStorey;
            return loa;
        }

        /// <summary>
        /// Updates the contradictory magnitudes of forces and moments on a per distribution type,
        /// uniform, line, point...
        /// </summary>
        public void UpdateMagnitude()
        {
            // Only line, point and moment loads are handled; other distributions leave every
            // magnitude unchanged. Line loads derive the force from the intensities, while point
            // and moment loads derive the intensities from the force or moment.
            if (this.m_iDistribution == Load.Distribution.LINE)
            {
                double length = this.Length;
                double start = this.StartMagnitude;
                double end = this.EndMagnitude;

                // Resultant of a trapezoidal line load: intensities 2 and 4 over length 3 give (2
                // + 4) × 3 / 2 = 9.
                double a = (start + end) * length / 2.0;

                this.m_frcMagnitude = new Force(a);
                this.m_mmtMagnitude = new Moment(0);
            }
            else if (this.m_iDistribution == Load.Distribution.POINT)
            {
                if (this.m_frcMagnitude == null)
                {
                    this.m_frcMagnitude = new Force(0);
                }

                // For a point load, Length is the beam length, so the force is spread evenly along
                // the beam. A force of 6 on a beam of 3 gives 2 at both ends. A zero beam length
                // divides by zero.
                double pressure = this.m_frcMagnitude / this.Length;
                this.UniformMagnitude = new LineForce(pressure, Scale.MEDIUM);

                this.m_mmtMagnitude = new Moment(0);
            }
            else if (this.m_iDistribution == Load.Distribution.MOMENT)
            {
                // Dividing the moment by the beam length gives an equivalent force, which is then
                // spread the same way. Moment 12 on a beam of 3 gives force 4 and intensity 4/3.
                // The moment must be non-null here.
                this.m_frcMagnitude =  this.m_mmtMagnitude / this.Length;

                double pressure = this.m_frcMagnitude / this.Length;
                this.UniformMagnitude = new LineForce(pressure, Scale.MEDIUM);
            }
        }
    }


    /// <summary>
    /// A list of loads.
    /// </summary>
    [Serializable]
    public class LoadList : AList<Load>
    {
        #region logic
        /// <summary>
        /// Stops at the first match; an empty list gives false.
        /// </summary>
        public bool HasLoadOfType(Load.Type iLoadType)
        {
            bool b_hastype = false;

            foreach (Load i_load in this)
            {
                if (i_load.LoadType == iLoadType)
                {
                    b_hastype = true;
                    break;
                }
            }

            return b_hastype;
        }
        #endregion
    }


    /// <summary>
    /// Models a 3D vector.
    /// </summary>
    [Serializable]
    public struct MVector : ICloneable
    {
        /// <summary>
        /// Coordinates.  All values are expressed in the length unit of m_eUnit.
        /// </summary>
        // Using double[] instead of Value[] because there are no special scaling factors to manage (hopefully).
        public double[] m_adCoordinates;

        /// <summary>
        /// The unit of measure of this vector.
        /// </summary>
        public Unit m_eUnit;

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public MVector(MVector v)
        {
            // Copies the coordinate array, so the new vector does not share storage with v, whose
            // array must be non-null.
            this.m_adCoordinates = new double[3] { v.m_adCoordinates[0], v.m_adCoordinates[1], v.m_adCoordinates[2] };
            this.m_eUnit = v.m_eUnit;
        }


        /// <summary>
        /// Value setting constructor.  Values will be interpreted as the standard SI length unit, m.
        /// </summary>
        public MVector(double x, double y, double z)
        {
            this.m_adCoordinates = new double[3] { x, y, z };
            this.m_eUnit = Value.DefaultUnit(Dimension.DISTANCE);
        }


        #region Accessors and Mutators


        /// <summary>
        /// First coordinate component.
        /// </summary>
        public double x
        {
            get
            {
                return this.m_adCoordinates[0];
            }
            set
            {
                this.m_adCoordinates[0] = value;
            }
        }


        /// <summary>
        /// Second coordinate component.
        /// </summary>
        public double y
        {
            get
            {
                return this.m_adCoordinates[1];
            }
            set
            {
                this.m_adCoordinates[1] = value;
            }
        }

        /// <summary>
        /// Third coordinate component.
        /// </summary>
        public double z
        {
            get
            {
                return this.m_adCoordinates[2];
            }
            set
            {
                this.m_adCoordinates[2] = value;
            }
        }


        /// <summary>
        /// First coordinate component in m_eUnit.
        /// </summary>
        public Distance X
        {
            get
            {
                Scale i_scale = Value.InferScale(this.m_eUnit);
                return new Distance(this.m_adCoordinates[0], i_scale);
            }
            set
            {
                // Assigning one component sets the unit of the whole vector without converting the
                // other two components.
                Value i_val = value;
                this.m_eUnit = i_val.Unit;
                this.m_adCoordinates[0] = i_val;
            }
        }


        /// <summary>
        /// Second coordinate component in m_eUnit.
        /// </summary>
        public Distance Y
        {
            get
            {
                Scale i_scale = Value.InferScale(this.m_eUnit);
                return new Distance(this.m_adCoordinates[1], i_scale);
            }
            set
            {
                Value i_val = value;
                this.m_eUnit = i_val.Unit;
                this.m_adCoordinates[1] = i_val;
            }
        }

        /// <summary>
        /// Third coordinate component in m_eUnit.
        /// </summary>
        public Distance Z
        {
            get
            {
                Scale i_scale = Value.InferScale(this.m_eUnit);
                return new Distance(this.m_adCoordinates[2], i_scale);
            }
            set
            {
                Value i_val = value;
                this.m_eUnit = i_val.Unit;
                this.m_adCoordinates[2] = i_val;
            }
        }


        /// <summary>
        /// Unit of measure of this vector.
        /// </summary>
        public Unit unit
        {
            get
            {
                return this.m_eUnit;
            }
            set
            {
                this.m_eUnit = value;
            }
        }


        /// <summary>
        /// Index of vector.
        /// </summary>
        public double this[Coordinate index]
        {
            get
            {
                // The index is cast to an array position, so it must map to 0, 1 or 2.
                return this.m_adCoordinates[(int)index];
            }
            set
            {
                this.m_adCoordinates[(int)index] = value;
            }
        }
        #endregion
        #region logic


        /// <summary>
        /// Computes the geometric length of this vector.
        /// </summary>
        public double Length()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }


        /// <summary>
        /// Gets a string representation of an object.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        public override string ToString()
        {
            return "(" + x.ToString() + "," + y.ToString() + "," + z.ToString() + ")";
        }

        #endregion


        #region operators


        /// <summary>
        /// Vector summation.
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>Sum.</returns>
        public static MVector operator +(MVector a, MVector b)
        {
            MVector rVector;
            rVector = new MVector(0, 0, 0);

            // Coordinates are combined as stored, with no unit conversion, and the result takes
            // the default distance unit.
            for (int i = 0; i < rVector.m_adCoordinates.Length; i++)
            {
                rVector.m_adCoordinates[i] = a.m_adCoordinates[i] + b.m_adCoordinates[i];
            }

            return rVector;
        }


        /// <summary>
        /// Vector difference.
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>Difference.</returns>
        public static MVector operator -(MVector a, MVector b)
        {
            MVector rVector;
            rVector = new MVector(0, 0, 0);

            // Same unit rule as addition.
            for (int i = 0; i < rVector.m_adCoordinates.Length; i++)
            {
                rVector.m_adCoordinates[i] = a.m_adCoordinates[i] - b.m_adCoordinates[i];
            }

            return rVector;
        }
        #endregion


        /// <summary>
        /// Deep copy the MVector structure.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies the array reference, so a fresh array is needed for an
            // independent copy.
            MVector v = (MVector)this.MemberwiseClone();
            v.m_adCoordinates = new double[3];
            for (int i = 0; i < 3; i++)
            {
                v.m_adCoordinates[i] = this.m_adCoordinates[i];
            }
            return v;
        }


    }

    /// <summary>
    /// Class used to assist in database and user inout functions
    /// dealing with enumerated types
    /// </summary>
    public class EnumUtilities
    {
        /// <summary>
        /// Returns the Description Attribute value for a specified enum
        /// </summary>
        /// <param name="value">Any system.Enum</param>
        /// <returns>The text in the Description Attribute associated 
        /// with the specified enum, "Undefined" if value is null or has no field,
        /// or the enum name if the attribute is not found.</returns>
        public static String GetDescription(Enum value) 
        {
            if (null == value) 
            {
                return "Undefined";
            }

            FieldInfo fi;
            
            // A value with no named member, such as an undefined number, finds no field and
            // returns "Undefined".
            fi = value.GetType().GetField(value.ToString());

            if (null == fi) 
            {
                return "Undefined";
            }

            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (null == attributes) 
            {
                return "Undefined";
            }

            if (attributes.Length == 0) 
            {
                // Members without a Description attribute fall back to their name.
                return value.ToString();
            }

            // An empty Description marks a member, such as NUMBER_OF or NOT_CONSIDERED, that the
            // combo loaders leave out.
            return attributes[0].Description;
        }

        /// <summary>
        /// Loads a combobox with enumerations, always populating the valueList.
        /// </summary>
        /// <typeparam name="T">The enumeration type.</typeparam>
        /// <param name="cbx">The combobox to load (data bind) with the items.</param>
        /// <param name="valueList">The list of strings and enumerations to bind to the ComboBox.</param>
        public static void LoadComboItems<T>(ref ComboBox cbx, ref BindingComboEnumList valueList)
        {
            LoadComboItems<T>(cbx, ref valueList, true);
        }
        /// <summary>
        /// Loads a combobox with enumerations.  This function populates the valueList if the populateList flag is not set to false.
        /// When using this function, either ensure the combobox is populated, or the input list is populated, or both.
        /// </summary>
        /// <typeparam name="T">The enumeration type.</typeparam>
        /// <param name="cbx">The combobox to bind.</param>
        /// <param name="valueList">The list to bind to the combobox.</param>
        /// <param name="populateList">Whether to add the described enumerations to the list.</param>
        public static void LoadComboItems<T>(ComboBox cbx, ref BindingComboEnumList valueList, bool populateList)
        {
            // With populateList false, the given list is bound as it is, so it must already hold
            // the items.
            if (populateList)
            {
                foreach (T i_type in Enum.GetValues(typeof(T)))
                {
                    string str = EnumUtilities.GetDescription(i_type as Enum);
                    // Skips members whose description is empty, so sentinel and count members
                    // never appear in the list.
                    if (str != "")
                    {
                        valueList.Add(new EnumComboItem(i_type as Enum));
                    }
                }
            }

            cbx.DataSource = valueList;
            // These name the EnumComboItem properties Text and EnumValue; renaming those
            // properties breaks the binding.
            cbx.DisplayMember = "Text";
            cbx.ValueMember = "EnumValue";
            // Binding a data source selects the first item, so the selection is cleared here. This
            // line must stay after the DataSource assignment.
            cbx.SelectedIndex = -1;
        }
        /// <summary>
        /// Loads a data grid combobox column with the described enumerations.
        /// </summary>
        /// <typeparam name="T">The enumeration type.</typeparam>
        /// <param name="cbx">The column to bind.</param>
        public static void LoadDataGridComboItems<T>(DataGridViewComboBoxColumn cbx)
        {
            DataTable i_table = new DataTable();
            i_table.Columns.Add("Value", typeof(int));
            i_table.Columns.Add("Display", typeof(string));

            // The Value column is a running counter over described members, not the enum's numeric
            // value. Enum.GetValues orders members by unsigned value, so -1 members come last. For
            // Load.Type, DEAD to CONTRACTION_EXPANSION get 0 to 9, matching their values. A gap in
            // numbering, or an empty-described member before them, shifts the counter away from
            // the values.
            int i_counter = 0;
            string str = null;
            foreach (T i_type in Enum.GetValues(typeof(T)))
            {
                str = EnumUtilities.GetDescription(i_type as Enum);
                if (str != "")
                {
                    i_table.Rows.Add(new object[] { i_counter, str });
                    i_counter++;
                }
            }

            cbx.DisplayMember = "Display";
            cbx.ValueMember = "Value";
            cbx.DataSource = i_table;
        }

        /// <summary>
        /// Returns the enumeration associated with the selected item in a combobox.
        /// </summary>
        /// <typeparam name="T">The member type assoc. with the combobox.</typeparam>
        /// <param name="cbx">The ComboBox.</param>
        /// <returns>The selected enumeration, or the value -1 of T if none.</returns>
        public static Enum GetComboBoxEnum<T>(ComboBox cbx)
        {
            object cbobj = cbx.SelectedItem;
            Enum enumObjRet;

            if (cbobj != null)
            {
                try
                {
                    enumObjRet = ((EnumComboItem)cbobj).EnumValue;
                }
                catch
                {
                    // A selected item that is not an EnumComboItem also gives -1 of T, which is
                    // NOT_CONSIDERED for the Load enums.
                    enumObjRet = (Enum)Enum.ToObject(typeof(T), -1);
                }
            }
            else
            {
                // No selection gives -1 of T. T must be an enum type, or Enum.ToObject throws.
                return (Enum)Enum.ToObject(typeof(T), -1);
            }

            return enumObjRet;
        }


        /// <summary>
        /// Selects the combobox item holding the given enumeration.
        /// </summary>
        /// <param name="cbx">The ComboBox.</param>
        /// <param name="en">The enumeration to select.</param>
        public static void SetComboBoxEnum(ComboBox cbx, Enum en)
        {
            // Every item must be an EnumComboItem, since the foreach casts each one. When several
            // items match, the last is selected; no match leaves the selection unchanged.
            foreach (EnumComboItem i_item in cbx.Items)
            {
                if (i_item.EnumValue.Equals(en) == true)
                {
                    cbx.SelectedItem = i_item;
                }
            }
        }
    }




    /// <summary>
    /// Class which defines enumerated items which are used in ComboBoxes.  They
    /// contain both a text field, and an enumeration the text field describes.
    /// </summary>
    public class EnumComboItem
    {
        Enum m_Enum;
        String m_String;

        /// <summary>
        /// Constructs an EnumComboItem, which is used in ComboBox drop 
        /// down lists.
        /// </summary>
        /// <param name="en">The enumeration to map to a text description (example, a Car enumeration to a 'Mazda').  
        /// The description displays in the combobox Item.</param>
        public EnumComboItem(Enum en)
        {
            this.m_Enum = en;
            // The text is computed once here; later changes go through ResetEnumText.
            this.m_String = EnumUtilities.GetDescription(en);
        }

        /// <summary>
        /// Gets the enumerated value of the object.
        /// </summary>
        public Enum EnumValue
        {
            get 
            { 
                return this.m_Enum; 
            }
        }

        /// <summary>
        /// Gets and sets the display text for the enumeration.
        /// </summary>
        public String Text
        {
            get 
            { 
                return m_String; 
            }
            set
            {
                m_String = value;
            }
        }
    }


    /// <summary>
    /// Class which defines enumerated items which are used in 
    /// BindingLists within ComboBoxes.
    /// </summary>
    public class BindingComboEnumList : System.ComponentModel.BindingList<EnumComboItem>
    {
        /// <summary>
        /// Removes the first item holding the given enumeration from the list.
        /// </summary>
        /// <param name="en">The enumeration whose item should be removed from the list.</param>
        public void RemoveEnum(Enum en)
        {
            foreach (EnumComboItem listItem in this.Items)
            {
                if (listItem.EnumValue.Equals(en) == true)
                {
                    this.Remove(listItem);
                    // Leaving the loop right after Remove is required, since continuing to
                    // enumerate the modified list throws.
                    break;
                }
            }
        }

        /// <summary>
        /// Searches the existing list items for the enumeration specified.  
        /// If this enum is found, the text associated with this enum is replaced.
        /// </summary>
        /// <param name="en">The enumerated item who's text should be updated.</param>
        /// <param name="strNewText">The text to replace the current 
        /// text with.</param>
        public void ResetEnumText(Enum en, string strNewText)
        {
            foreach (EnumComboItem listItem in this.Items)
            {
                if (listItem.EnumValue.Equals(en) == true)
                {
                    // Changing Text raises no ListChanged event, because EnumComboItem does not
                    // notify property changes. Bound controls show the new text only after
                    // rereading the list.
                    listItem.Text = strNewText;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Object having a scale and dimension modifier, which can be added/subtracted based upon
    /// the dimensional exponent.
    /// </summary>
    public class DimensionScale
    {
        /// <summary>
        /// The scale at which an object is described, (m)illi, (c)enti...
        /// </summary>
        public Scale m_iScale;

        /// <summary>
        /// The exponent indicating the dimensionality exponent of a value.
        /// </summary>
        public int m_iExponent;


        /// <summary>
        /// Creates a DimensionScale object.
        /// </summary>
        protected DimensionScale()
        {
        }
        /// <summary>
        /// Creates a DimensionScale object.
        /// </summary>
        public DimensionScale(Scale iScale, int iExponent)
        {
            this.m_iScale = iScale;
            this.m_iExponent = iExponent;
        }
    }
}
