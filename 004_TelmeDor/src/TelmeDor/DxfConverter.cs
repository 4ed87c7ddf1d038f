/*
 * Reads DXF drawing files, which are text made of alternating group-code and value lines, into a
 * sorted layer table and a flat list of GraphObject records. Each record is moved into the
 * caller's frame by a rotate, scale, offset and mirror transform. GetAllDataFromDxf takes a layer
 * table such as the one GetLayerListFromDxf builds, reads colours and Off flags from it, and adds
 * layers to it for old-style polylines. It dispatches on each code-0 entity name, and each entity
 * branch reads up to the next code 0, leaving that name in strData for the next pass. XYvector and
 * GetChamOrRoundPointsBetwLines separately compute a rounded corner between two segments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlnoTo;

namespace TelmeDor
{
    public class DxfConverter
    {
        /// <summary>
        /// Nine colours in a fixed order, so a position in this array runs from 0 to 8.
        /// </summary>
        public static Color[] ColorList = {
                                            Color.Red,
                                            Color.Yellow,
                                            Color.Green,
                                            Color.Turquoise,
                                            Color.Blue,
                                            Color.Violet,
                                            Color.Black,
                                            Color.Cyan,
                                            Color.Magenta
                                          };

        public enum tJustification
        {
            Left = 0,
            LeftBottom = 1,
            LeftMiddle = 2,
            LeftTop = 3,
            Center = 4,
            CenterBottom = 5,
            CenterMiddle = 6,
            CenterTop = 7,
            Right = 8,
            RightBottom = 9,
            RightMiddle = 10,
            RightTop = 11,
            Aligned = 12,
            Middle = 13,
            Fit = 14,
            Varias = 15
        }

        public struct DPoint
        {
            public double X;
            public double Y;
        }

        /// <summary>
        /// Parameters read by PointTrans and Transform; each point is first rotated, then each axis
        /// is scaled and offset, and X is mirrored last.
        /// </summary>
        public struct TransformStruct
        {
            /// <summary>
            /// Degrees, counterclockwise, about the origin; Transform also adds it to every start,
            /// end and text angle.
            /// </summary>
            public double Rotate;
            /// <summary>
            /// Added to X after ScaleI is applied and before the mirror, so mirroring negates the
            /// offset as well.
            /// </summary>
            public double OffsetI;
            /// <summary>
            /// Added to Y after ScaleII is applied; the mirror never touches Y.
            /// </summary>
            public double OffsetII;
            /// <summary>
            /// Besides X coordinates, ScaleI scales Radius and LineWidth in Transform, while
            /// ScaleII scales only Y coordinates and TextHeight.
            /// </summary>
            public double ScaleI;
            public double ScaleII;
            /// <summary>
            /// When true, the finished X coordinate, offset included, is negated.
            /// </summary>
            public bool MirrorI;
        }

        /// <summary>
        /// Two-dimensional vector as a reference type; every operator builds a new instance, so the
        /// operands are never changed.
        /// </summary>
        public class XYvector
        {
            public double x, y;

            /// <summary>
            /// Euclidean length; a zero vector gives 0, and dividing by that later yields
            /// infinities or NaN rather than an exception, since this is double arithmetic.
            /// </summary>
            public double Length => Math.Sqrt(x * x + y * y);

            public XYvector(double iX, double iY)
            {
                x = iX;
                y = iY;
            }

            public XYvector()
            {
                x = 0;
                y = 0;
            }

            public static XYvector operator + (XYvector a, XYvector b) =>
                new XYvector
                {
                    x = a.x + b.x,
                    y = a.y + b.y
                };

            public static XYvector operator - (XYvector a, XYvector b) =>
                new XYvector
                {
                    x = a.x - b.x,
                    y = a.y - b.y
                };

            /// <summary>
            /// Scalar multiplication is defined in both orders so that r * v and v * r both compile
            /// and give the same vector.
            /// </summary>
            public static XYvector operator *(double d, XYvector b) =>
                new XYvector
                {
                    x = d * b.x,
                    y = d * b.y
                };

            public static XYvector operator*(XYvector b, double d) =>
                new XYvector
                {
                    x = d * b.x,
                    y = d * b.y
                };

            /// <summary>
            /// Division by 0 gives infinite or NaN components, not an exception.
            /// </summary>
            public static XYvector operator /(XYvector b, double d) =>
                new XYvector
                {
                    x = b.x / d,
                    y = b.y / d
                };

            /// <summary>
            /// Vector times vector is the dot product, not a component product: (1,2) * (3,4) = 3 +
            /// 8 = 11.
            /// </summary>
            public static double operator *(XYvector a, XYvector b) =>
                a.x * b.x + a.y * b.y;

            /// <summary>
            /// Z component of a × b, written as b.y*a.x - b.x*a.y; it is positive when b points
            /// counterclockwise from a. For a = (1,0) and b = (0,1) it is 1*1 - 0*0 = 1.
            /// </summary>
            public static double CrossProduct(XYvector a, XYvector b) =>
                b.y * a.x - b.x * a.y;
        }

        /// <summary>
        /// Turns the hex digits of one code unit into a char: a single byte is used as is and two
        /// bytes are joined big-endian, so "0041" gives bytes 0x00 and 0x41 and the char 0x0041.
        /// Any other byte count, including zero from an empty string, throws an Exception whose
        /// message is the input.
        /// </summary>
        public static char HexToUnicode(string hex)
        {
            var bytes = HexToBytes(hex);
            if (bytes.Length == 1) return (char)bytes[0];
            if (bytes.Length == 2) return (char)((bytes[0] << 8) + bytes[1]);

            throw new Exception(hex);
        }

        /// <summary>
        /// Trims white space first; the byte count is the length halved with integer division, so
        /// an odd trailing digit is dropped, and a pair that is not hex makes byte.Parse throw a
        /// FormatException.
        /// </summary>
        public static byte[] HexToBytes(string hex)
        {
            hex = hex.Trim();
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; ++i)
            {
                // Two characters per byte, read left to right, so "0A1" yields the single byte
                // 0x0A.
                bytes[i] = byte.Parse(
                    hex.Substring(i * 2, 2),
                    NumberStyles.HexNumber);
            }
            return bytes;
        }

        //***********************************************************************************************************************************
        // Перерасчет участка двойного фильета
        //***********************************************************************************************************************************
        public bool GetChamOrRoundPointsBetwLines(XYvector firstPoint, XYvector secondPoint, XYvector thirdPoint,
                                                  double r, ref List<XYvector> pointList, ref XYvector center, ref bool bClockWise)
        {
            // Rounds the corner at secondPoint with radius r. On return pointList holds
            // firstPoint, the two tangent points and thirdPoint, center is the arc's centre and
            // bClockWise gives the turn direction. The result is true only when both tangent
            // points fall inside their segments. Example: (10,0), (0,0), (0,10) with r = 2 gives
            // tangent points (2,0) and (0,2), centre (2,2), result true and bClockWise true.
            bool bRes = false;
            // Cleared before any work so that a caught exception leaves it false along with the
            // result.
            bClockWise = false;
            try
            {
                // A null list is replaced and a filled one emptied, so the caller gets a list
                // holding only this call's points.
                if (pointList == null)
                {
                    pointList = new List<XYvector>();
                }
                else if (pointList.Count > 0)
                {
                    pointList.Clear();
                }

                // firstPoint and thirdPoint go into the list as the caller's own instances; the
                // tangent points are new objects.
                pointList.Add(firstPoint);

                //***********************************************************************
                // Указанные точки по часовой или против часовой стрелке идут
                // Вначале определим угол между векторами firstPoint-secondPoint и secondPoint-thirdPoint
                double angle = 0.0d;
                double dist = 0.0d;

                XYvector p1 = firstPoint;
                XYvector p2 = secondPoint;
                XYvector p3 = thirdPoint;

                // Unit vectors from the corner toward each neighbour; a neighbour equal to the
                // corner has length 0 and turns these into NaN instead of throwing.
                XYvector vectB2_1 = p1 - p2;
                XYvector vectB2_1E = (1.0 / vectB2_1.Length) * vectB2_1;

                XYvector vectB2_3 = p3 - p2;
                XYvector vectB2_3E = (1.0 / vectB2_3.Length) * vectB2_3;

                // The dot of two unit vectors is the cosine of the corner angle, so angle lies in
                // 0..π. The tangent length from the corner is r / tan(angle/2): a right angle
                // gives r / tan(45°) = r, a sharper corner a longer distance, and a nearly
                // straight one a distance near 0.
                angle = Math.Acos(vectB2_1E * vectB2_3E);
                dist = r / Math.Tan(angle / 2.0);

                // Each tangent point lies dist along its leg, measured from the corner.
                XYvector p12 = p2 + dist * vectB2_1E;
                XYvector p32 = p2 + dist * vectB2_3E;

                pointList.Add(new XYvector(p12.x, p12.y));
                pointList.Add(new XYvector(p32.x, p32.y));

                // The unit vector toward the first point is turned by -90 degrees to get the
                // normal. The normal is turned toward the third point's side, and the centre lies
                // r along it from the first tangent point.
                vectB2_1E = new XYvector(vectB2_1E.y, -vectB2_1E.x);
                // In the (10,0), (0,0), (0,10) example the turned vector is (0,-1); its dot with
                // (0,1) is -1, so it flips to (0,1) and the centre is (2,0) + 2*(0,1) = (2,2).
                if (vectB2_1E * vectB2_3E < 0.0) vectB2_1E = -1.0 * vectB2_1E;
                center = p12 + r * vectB2_1E;

                // vv and v2 have length dist, so the check below compares each whole leg with the
                // tangent distance.
                XYvector vv = p12 - p2;
                XYvector v2 = p32 - p2;

                pointList.Add(thirdPoint);

                // Both legs must be longer than the tangent distance, or the rounding would run
                // past an end point; the points are still returned in that case, but the result is
                // false.
                bRes = vectB2_1.Length > vv.Length && vectB2_3.Length > v2.Length;

                XYvector v12 = p12 - p1;
                XYvector v23 = p3 - p32;
                // Direction from firstPoint to the first tangent point crossed with that from the
                // second tangent point to thirdPoint; a negative value is a right, clockwise turn.
                // In the example (-8,0) × (0,8) = 8*(-8) - 0 = -64, so bClockWise is true.
                bClockWise = XYvector.CrossProduct(v12, v23) < 0.0;
            }
            catch
            {
            }


            // False after any exception, and pointList may then hold only the points added before
            // it.
            return bRes;
        }

        /// <summary>
        /// One drawing element made by the reader. Fields are shared across entity kinds and their
        /// meaning depends on Type: for ellipses LineWidth and TextHeight hold the major-axis
        /// vector, TextRotate its angle and Radius the axis ratio; for splines LineWidth holds code
        /// 41. Being a value type, assigning it copies every field, but SplinePoints is a list
        /// reference that the copies share.
        /// </summary>
        public struct GraphObject
        {
            /// <summary>
            /// Kind as text; "Arc" is used both for DXF arcs and for curved polyline segments,
            /// which Type tells apart.
            /// </summary>
            public string Name;
            /// <summary>
            /// Numeric kind set by the reader: 1 point, 2 line, 3 circle, 4 arc, 5 polyline
            /// segment, 6 polyline arc, 7 spline, 8 spline code-11 point, 14 ellipse, 15 solid
            /// edge, 16 leader segment, 20 text.
            /// </summary>
            public int Type;
            /// <summary>
            /// Layer name as written in the file; an empty string when no code 8 was read.
            /// </summary>
            public string Layer;
            /// <summary>
            /// DXF colour number minus one, so colour 1 is stored as 0. -1 means no colour was read
            /// and -2 that code 62 did not parse; most branches drop objects whose value is -1 or
            /// less.
            /// </summary>
            public int ColorIndex;
            /// <summary>
            /// Line start, arc or segment start, text insertion point, or ellipse start point,
            /// depending on the kind.
            /// </summary>
            public DoublePoint StartPoint;
            public DoublePoint EndPoint;
            public DoublePoint CenterPoint;
            /// <summary>
            /// Circle and arc radius, absolute polyline-arc radius, or the minor-to-major ratio for
            /// an ellipse.
            /// </summary>
            public double Radius;
            public double StartAngle;
            public double EndAngle;
            /// <summary>
            /// Sweep in degrees; it is negative for clockwise polyline arcs, whose start and end
            /// angles have been swapped so that StartAngle to EndAngle still runs counterclockwise.
            /// </summary>
            public double DeltaAngle;
            /// <summary>
            /// Text after MTEXT control codes and %% codes have been turned into characters.
            /// </summary>
            public string Text;
            public double TextHeight;
            public double TextRotate;
            /// <summary>
            /// Starts as MiddleLeft and is changed only by MTEXT attachment codes or \A codes in
            /// the text.
            /// </summary>
            public VELRETORLabel.tTextAlign TextAlign;
            public string FontName;
            /// <summary>
            /// Polyline width from code 43, spline code 41, or the ellipse axis X component;
            /// Transform scales it by ScaleI.
            /// </summary>
            public double LineWidth;
            /// <summary>
            /// Set when the Z extrusion (code 230) is negative; in the circle and arc branch the
            /// geometry has already been mirrored by the time it is set.
            /// </summary>
            public bool MirX;
            /// <summary>
            /// Code 5 value; solids, splines and leaders copy it to every object split from one
            /// entity.
            /// </summary>
            public string Handle;
            /// <summary>
            /// Extrusion direction components from codes 210, 220 and 230; -2 marks a value that
            /// failed to parse in branches that preset it.
            /// </summary>
            public double ExDir1;
            public double ExDir2;
            public double ExDir3;
            /// <summary>
            /// Ellipse axis points or spline control points, kept in file coordinates.
            /// </summary>
            public List<SplinePointsItem> SplinePoints;
            /// <summary>
            /// Index of the segment within its polyline, counting from 0; -1 for every other
            /// object.
            /// </summary>
            public int PolyIndex;

            /// <summary>
            /// These defaults differ from new GraphObject(): ColorIndex and PolyIndex start at -1
            /// and the strings at "", whereas the parameterless form leaves 0 and null. Transform
            /// builds its result with the parameterless form and copies all fields over it.
            /// </summary>
            public GraphObject(string strName, int iType)
            {
                Name = strName;
                Type = iType;
                Layer = "";
                ColorIndex = -1;
                Radius = .0;
                StartAngle = .0;
                EndAngle = .0;
                DeltaAngle = .0;
                Text = "";
                TextHeight = .0;
                TextRotate = .0;
                TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
                FontName = "";
                LineWidth = .0;
                StartPoint = new DoublePoint(.0, .0);
                EndPoint = new DoublePoint(.0, .0);
                CenterPoint = new DoublePoint(.0, .0);
                SplinePoints = null;
                MirX = false;
                Handle = "";
                ExDir1 = 0;
                ExDir2 = 0;
                ExDir3 = 0;
                PolyIndex = -1;
            }

            /// <summary>
            /// Returns a boxed shallow copy; plain assignment already copies a struct, and either
            /// way SplinePoints still refers to the same list.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();       // shallow copy
            }
        }

        /// <summary>
        /// Per-layer settings keyed by Name in the table from GetLayerListFromDxf.
        /// DefaultColorIndex is the colour number minus one, like GraphObject.ColorIndex.
        /// </summary>
        public struct LayerProperties
        {
            /// <summary>
            /// The table's count at the moment of insertion, so the first layer added is 0.
            /// </summary>
            public int Index;
            public string Name;
            public string Linetype;
            /// <summary>
            /// Colour index used for objects on the layer that give no explicit colour, or that
            /// give colour 0.
            /// </summary>
            public int DefaultColorIndex;
            public bool Frozen;
            /// <summary>
            /// Set by a negative colour number; GetAllDataFromDxf drops objects on layers with Off
            /// set.
            /// </summary>
            public bool Off;
            /// <summary>
            /// True in both constructors; a record made with new LayerProperties() leaves it false.
            /// </summary>
            public bool Visible;

            /// <summary>
            /// Visible layer with colour index 6 and empty names; the readers use it as the fresh
            /// record before any codes are read.
            /// </summary>
            public LayerProperties(bool vis)
            {
                Visible = vis;
                Off = false;
                Frozen = false;
                DefaultColorIndex = 6;
                Index = 0;
                Name = "";
                Linetype = "";
            }

            /// <summary>
            /// Used for the fallback layers when a file yields none.
            /// </summary>
            public LayerProperties(int colInd, string strtype, string strname)
            {
                Visible = true;
                Off = false;
                Frozen = false;
                DefaultColorIndex = colInd;
                Index = 0;
                Name = strname;
                Linetype = strtype;
            }
        }

        /// <summary>
        /// Value type; Equals, inherited from ValueType, compares X and Y, which the SOLID branch
        /// uses to skip zero-length edges.
        /// </summary>
        public struct DoublePoint
        {
            public double X;
            public double Y;

            public DoublePoint(double dx, double dy)
            {
                X = dx;
                Y = dy;
            }
        }

        /// <summary>
        /// For spline control points: position, plus the radius and the sweep in degrees derived
        /// from a bulge code. Ellipse axis points fill only PointX and PointY.
        /// </summary>
        public struct SplinePointsItem
        {
            public double PointX;
            public double PointY;
            public double PointZ;
            public double Radius;
            public double Alpha;
        }

        public struct DxfVersion
        {
            public string Version;
            public bool UnitMMInch;
        }

        /// <summary>
        /// Builds the layer table by scanning the file line by line. Layer records met outside a
        /// SECTION block are read by the first inner loop. A SECTION is consumed up to its ENDSEC
        /// by the second loop, which reads LAYER records and also turns each entity's layer name
        /// and colour into an entry. The first entry for a name wins.
        /// </summary>
        public SortedList<string, LayerProperties> GetLayerListFromDxf(string filename)
        {
            var retSortedList = new SortedList<string, LayerProperties>();
            // Detects a byte-order mark and otherwise reads with Config.EncodingDefault; the
            // reader is closed at the normal end of the method.
            var ReadFromFile = new StreamReader(filename, Config.EncodingDefault, true, 512);
            int intCDXFCode = -1;
            string strData = "";
            // Turns true at the first layer record or section and stops the $CLAYER check after
            // that.
            bool bFind = false;
            // False means sCurent already holds a line read by an inner loop, which the next pass
            // handles without reading a new one.
            bool bIsntReaded = true;
            string strLayer = "";
            string sCurent = "";

            // Reused across records; each record branch starts it afresh.
            LayerProperties dxfLayer = new LayerProperties();
            while (!ReadFromFile.EndOfStream)
            {
                if (bIsntReaded) sCurent = ReadFromFile.ReadLine();
                bIsntReaded = true;
                // Header variable holding the current layer: the next line should be group code 8
                // and the one after it the layer name, kept in strLayer for the fallback at the
                // end. Lines read inside a SECTION loop never reach this check.
                if (!bFind && sCurent == "$CLAYER")
                {
                    // Trimmed so that a padded code such as " 8" still matches.
                    sCurent = ReadFromFile.ReadLine().Trim();
                    if (sCurent == "8")
                    {
                        strLayer = ReadFromFile.ReadLine();
                    }
                }

                // A layer record met by this outer loop. Pairs are read until a code of 0 or one
                // that does not parse; a null line at the end of the stream makes s.Replace throw,
                // which is caught and also reads as 0.
                if ((sCurent == "AcDbLayerTableRecord") || (sCurent == "LAYER"))
                {
                    bFind = true;
                    sCurent = "";
                    intCDXFCode = 0;
                    strData = "";
                    dxfLayer = new LayerProperties(true);

                    do
                    {
                        // Group-code line of the next pair; its value line is read only if the
                        // code parses.
                        string s = ReadFromFile.ReadLine();
                        try
                        {
                            // A failed parse leaves strData at its previous value, which the check
                            // after the loop still inspects.
                            intCDXFCode = Convert.ToInt32(s.Replace(" ", ""));
                            strData = ReadFromFile.ReadLine();
                        }
                        catch
                        {
                            intCDXFCode = 0;
                        }

                        // Code 2 names the layer, 70 holds its flags, 62 its colour and 6 its
                        // linetype; other codes are read past.
                        switch (intCDXFCode)
                        {
                            case 2:
                                dxfLayer.Name = strData;
                                break;
                            // Only the exact flag values 1 and 2 set Frozen; any other value, such
                            // as 3, leaves it false.
                            case 70:
                                dxfLayer.Frozen = false;
                                try
                                {
                                    if (Convert.ToInt32(strData.Replace(" ", "")) == 1)
                                    {
                                        dxfLayer.Frozen = true;
                                    }
                                }
                                catch
                                {
                                    // ignored
                                }

                                try
                                {
                                    if (Convert.ToInt32(strData.Replace(" ", "")) == 2)
                                    {
                                        dxfLayer.Frozen = true;
                                    }
                                }
                                catch
                                {
                                    // ignored
                                }
                                break;
                            // Stored as the absolute colour number minus one, and a negative
                            // number switches the layer off: -3 gives DefaultColorIndex 2 and Off
                            // true. A value that does not parse gives 6 and, since icol stays 0,
                            // leaves the layer on.
                            case 62:
                                dxfLayer.Off = false;
                                var icol = 0;
                                try
                                {
                                    icol = Convert.ToInt32(strData.Replace(" ", ""));
                                    dxfLayer.DefaultColorIndex = Math.Abs(icol) - 1;
                                }
                                catch
                                {
                                    dxfLayer.DefaultColorIndex = 6;
                                }

                                if (icol < 0)
                                {
                                    dxfLayer.Off = true;
                                }

                                break;
                            case 6:
                                dxfLayer.Linetype = strData;
                                break;
                        }
                    } while (intCDXFCode > 0);

                    // The code 0 that ended the record may name the next layer; it is carried into
                    // the next pass through sCurent, so the record branch runs again without
                    // losing it.
                    if (strData == "LAYER")
                    {
                        bIsntReaded = false;
                        sCurent = "LAYER";
                    }

                    // Entries with an empty name, or with a name already present, are not added.
                    dxfLayer.Index = retSortedList.Count;
                    if ((dxfLayer.Name != null) && dxfLayer.Name.Length > 0 && !retSortedList.ContainsKey(dxfLayer.Name))
                    {
                        retSortedList.Add(dxfLayer.Name, dxfLayer);
                    }
                }

                // A whole section is read here, up to ENDSEC or the end of the stream.
                if (sCurent == "SECTION")
                {
                    bFind = true;
                    sCurent = "";
                    intCDXFCode = 0;
                    strData = "";
                    // True while the current record is a LAYER, in which case code 2 names the
                    // layer. For any other record code 8 names the layer it is drawn on, so layers
                    // used only by entities are added as well, coloured from that entity's code
                    // 62.
                    bool bIsMModel = false;
                    dxfLayer = new LayerProperties(true);

                    do
                    {
                        string s = ReadFromFile.ReadLine();
                        try
                        {
                            intCDXFCode = Convert.ToInt32(s.Replace(" ", ""));
                            strData = ReadFromFile.ReadLine();
                        }
                        catch
                        {
                            intCDXFCode = 0;
                        }

                        // Each code 0 other than ENDSEC closes the record just read: its entry is
                        // added if it is named and new, and a fresh record starts.
                        if ((intCDXFCode == 0) && (strData != "ENDSEC"))
                        {
                            // The record kind is decided by its code-0 name alone.
                            bIsMModel = (strData == "LAYER");
                            dxfLayer.Index = retSortedList.Count;
                            if ((dxfLayer.Name != null) && (dxfLayer.Name.Length > 0) && !retSortedList.ContainsKey(dxfLayer.Name))
                            {
                                retSortedList.Add(dxfLayer.Name, dxfLayer);
                            }

                            dxfLayer = new LayerProperties(true);
                        }

                        if (bIsMModel)
                            switch (intCDXFCode)
                            {
                                case 2:
                                    dxfLayer.Name = strData;
                                    break;
                                case 70:
                                    dxfLayer.Frozen = false;
                                    try
                                    {
                                        if (Convert.ToInt32(strData.Replace(" ", "")) == 1)
                                        {
                                            dxfLayer.Frozen = true;
                                        }
                                    }
                                    catch
                                    {
                                        // ignored
                                    }

                                    try
                                    {
                                        if (Convert.ToInt32(strData.Replace(" ", "")) == 2)
                                        {
                                            dxfLayer.Frozen = true;
                                        }
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                    break;
                                case 62:
                                    dxfLayer.Off = false;
                                    var icol = 0;
                                    try
                                    {
                                        icol = Convert.ToInt32(strData.Replace(" ", ""));
                                        dxfLayer.DefaultColorIndex = Math.Abs(icol) - 1;
                                    }
                                    catch
                                    {
                                        dxfLayer.DefaultColorIndex = 6;
                                    }

                                    if (icol < 0)
                                    {
                                        dxfLayer.Off = true;
                                    }

                                    break;
                                case 6:
                                    dxfLayer.Linetype = strData;
                                    break;
                            }
                        else
                            switch (intCDXFCode)
                            {
                                // Entity records: only the layer name and colour are taken.
                                case 8:
                                    dxfLayer.Name = strData;
                                    break;
                                case 62:
                                    dxfLayer.Off = false;
                                    var icol = 0;
                                    try
                                    {
                                        icol = Convert.ToInt32(strData.Replace(" ", ""));
                                        dxfLayer.DefaultColorIndex = Math.Abs(icol) - 1;
                                    }
                                    catch
                                    {
                                        dxfLayer.DefaultColorIndex = 6;
                                    }

                                    if (icol < 0)
                                    {
                                        dxfLayer.Off = true;
                                    }

                                    break;
                            }
                    } while (((intCDXFCode > 0) || (strData != "ENDSEC")) && !ReadFromFile.EndOfStream);
                }
            }

            // Fallback when the file gave no layers: layer "0" with colour index 6, plus the
            // $CLAYER name as a second entry if one was read. Linetype strings are stored as
            // written.
            if (retSortedList.Count < 1)
            {
                dxfLayer = new LayerProperties(6, "Continouis", "0");
                retSortedList.Add(dxfLayer.Name, dxfLayer);
                if (strLayer.Length > 0)
                {
                    dxfLayer = new LayerProperties(6, "Continouis", strLayer);
                    retSortedList.Add(dxfLayer.Name, dxfLayer);
                }
            }

            ReadFromFile.Close();
            return retSortedList;
        }

        /// <summary>
        /// Reads every supported entity into GraphObject records in file order, transformed by
        /// TransStruct. listElementsCt is cleared and refilled with eleven per-kind counts, which
        /// include objects dropped for being on an Off layer or for having no usable colour. A
        /// value that fails to convert outside a local try ends the reading, and the objects
        /// gathered up to that point are returned.
        /// </summary>
        public List<GraphObject> GetAllDataFromDxf(string filename, SortedList<string, LayerProperties> LayerList,
                                                   TransformStruct TransStruct, ref List<int> listElementsCt)
        {
            // Numbers are converted with the current culture, so each numeric value has both '.'
            // and ',' replaced by this separator first: under a culture using ',', "12.5" becomes
            // "12,5", and under one using '.', "12,5" becomes "12.5".
            char cDevSep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
            var retObjects = new List<GraphObject>();
            // Entities are counted as they are read, before the drop checks.
            int lineCnt = 0;
            int circCnt = 0;
            int arcCnt = 0;
            int splineCnt = 0;
            int pointCnt = 0;
            int polylineCnt = 0;
            int pointsCnt = 0;
            int solidCnt = 0;
            int textCnt = 0;
            int ellipseCnt = 0;
            int leaderCnt = 0;
            // Declared outside the try so that the catch can close it.
            StreamReader ReadFromFile = null;

            try
            {
                ReadFromFile = new StreamReader(filename, Config.EncodingDefault, true, 512);
                int intCDXFCode = -1;
                string strData = "";

                // Each pass dispatches on the pair held in intCDXFCode and strData.
                while (!ReadFromFile.EndOfStream)
                {
                    // A branch that ends on a code 0 has already read the next entity's name into
                    // strData, so that pair is kept for dispatch rather than read over; a code of
                    // -1 from ReadCode leads to a fresh read.
                    if (intCDXFCode != 0)
                    {
                        // The value line is read whatever ReadCode returns, which keeps code and
                        // value lines in step.
                        intCDXFCode = ReadCode(ReadFromFile);
                        strData = ReadFromFile.ReadLine();
                    }

                    // Point
                    if ((intCDXFCode == 0) && (strData == "POINT"))
                    {
                        // Type 1; codes 10 and 20 set Start, End and Center to the same
                        // coordinates.
                        GraphObject AObj = new GraphObject("Point", 1);
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            // Each inner loop runs until a code of 0 or -1, and the code-0 pair it
                            // stops on is left for the outer loop.
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    // Code 8 sets the layer and resets the colour to that layer's
                                    // default, or to 6 for a layer not in LayerList, so a code 62
                                    // read before it is overwritten.
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.X = Convert.ToDouble(strData);
                                        AObj.StartPoint.X = AObj.CenterPoint.X;
                                        AObj.EndPoint.X = AObj.CenterPoint.X;
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.Y = Convert.ToDouble(strData);
                                        AObj.StartPoint.Y = AObj.CenterPoint.Y;
                                        AObj.EndPoint.Y = AObj.CenterPoint.Y;
                                        break;
                                    // Explicit colour is the absolute value minus one. A value of
                                    // 0 takes the layer's default when that layer is known, so 62
                                    // = 0 on a layer with default 2 gives icol 3 and ColorIndex 2;
                                    // 62 = 5 gives 4, and 62 = -5 also gives 4. A value that does
                                    // not parse gives -2.
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch (Exception ex)
                                        {
                                            var txtEx = ex.Message;
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                    // Preset to -2 so that a value failing to parse leaves -2
                                    // rather than the earlier value.
                                    case 210:
                                        AObj.ExDir1 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir1 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    case 220:
                                        AObj.ExDir2 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir2 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    // No preset for this component, so a failed parse keeps the
                                    // earlier ExDir3, 0 by default.
                                    case 230:
                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir3 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        pointCnt += 1;
                        // Points on a layer known to LayerList are dropped when the layer is Off
                        // or the colour is -1 or less; points on unknown layers are kept whatever
                        // their colour.
                        if (LayerList.ContainsKey(AObj.Layer) && ((LayerList[AObj.Layer].Off == true) || (AObj.ColorIndex <= -1)))
                        {
                            continue;
                        }

                        retObjects.Add(Transform(AObj, TransStruct));
                    }
                    //Circle, Arc
                    else if ((intCDXFCode == 0) && ((strData == "CIRCLE") || (strData == "ARC")))
                    {
                        // Starts as a full circle of Type 3, from 0° to 360°; a start or end angle
                        // code turns it into a Type 4 arc.
                        GraphObject AObj = new GraphObject("Circle", 3);
                        AObj.DeltaAngle = 360;
                        AObj.StartAngle = .0;
                        AObj.EndAngle = 360;
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    // As in the point branch, code 8 resets the colour to the
                                    // layer default.
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    // Centre of the circle or arc; the end points are derived from
                                    // it after all codes are read.
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.X = Convert.ToDouble(strData);
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.Y = Convert.ToDouble(strData);
                                        break;
                                    case 40:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        // Radius in drawing units; Transform later scales it by
                                        // ScaleI.
                                        AObj.Radius = Convert.ToDouble(strData);
                                        break;
                                    // Codes 50 (start) and 51 (end) are in degrees, and either one
                                    // makes the entity an arc.
                                    case 50:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartAngle = Convert.ToDouble(strData);
                                        AObj.Name = "Arc";
                                        AObj.Type = 4;
                                        break;
                                    case 51:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndAngle = Convert.ToDouble(strData);
                                        AObj.Name = "Arc";
                                        AObj.Type = 4;
                                        break;
                                    // Same colour rule as for points.
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                    case 210:
                                        AObj.ExDir1 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir1 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    case 220:
                                        AObj.ExDir2 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir2 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    // A negative Z extrusion sets MirX, which triggers the
                                    // mirroring below.
                                    case 230:
                                        AObj.MirX = false;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir3 = num;
                                            if (num < 0) AObj.MirX = true;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        // Any nonzero Y extrusion component zeroes both angles, so the end points
                        // below lie at 0° and the sweep becomes 0.
                        if (AObj.ExDir2 != 0)
                        {
                            AObj.EndAngle = .0; AObj.StartAngle = .0;
                        }

                        // Mirrors across the Y axis: the centre's X is negated and each angle a
                        // becomes 180 - a, with start and end swapped so the arc still runs
                        // counterclockwise. Start 30° and end 90° become start 90° and end 150°,
                        // keeping the 60° sweep.
                        if (AObj.MirX)
                        {
                            AObj.CenterPoint.X *= -1;
                            double dtempB = AObj.StartAngle;
                            AObj.StartAngle = AObj.EndAngle;
                            AObj.EndAngle = dtempB;
                            AObj.StartAngle = 180 - AObj.StartAngle;
                            AObj.EndAngle = 180 - AObj.EndAngle;
                        }

                        // End points come from the centre, radius and angles in degrees; they are
                        // computed before RePeriod, which would not change them since sine and
                        // cosine repeat every 360°.
                        AObj.StartPoint.X = AObj.CenterPoint.X + AObj.Radius * Math.Cos(Math.PI * AObj.StartAngle / 180.0);
                        AObj.StartPoint.Y = AObj.CenterPoint.Y + AObj.Radius * Math.Sin(Math.PI * AObj.StartAngle / 180.0);
                        AObj.EndPoint.X = AObj.CenterPoint.X + AObj.Radius * Math.Cos(Math.PI * AObj.EndAngle / 180.0);
                        AObj.EndPoint.Y = AObj.CenterPoint.Y + AObj.Radius * Math.Sin(Math.PI * AObj.EndAngle / 180.0);

                        // Counterclockwise sweep: an end below the start wraps once, so 300° to
                        // 30° gives 30 - 300 + 360 = 90°, and a full circle keeps 360 - 0 = 360.
                        if (AObj.EndAngle >= AObj.StartAngle)
                        {
                            AObj.DeltaAngle = AObj.EndAngle - AObj.StartAngle;
                        }
                        else
                        {
                            AObj.DeltaAngle = (AObj.EndAngle - AObj.StartAngle) + 360;
                        }

                        // Angles are brought into [0, 360) only after the sweep is taken, so a
                        // mirrored start of -20° is stored as 340°.
                        AObj.StartAngle = RePeriod(AObj.StartAngle);
                        AObj.EndAngle = RePeriod(AObj.EndAngle);
                        arcCnt += 1;
                        // Same drop rule as for points.
                        if (LayerList.ContainsKey(AObj.Layer) && ((LayerList[AObj.Layer].Off == true) || (AObj.ColorIndex <= -1)))
                        {
                            continue;
                        }

                        retObjects.Add(Transform(AObj, TransStruct));
                    }
                    //Line
                    else if ((intCDXFCode == 0) && (strData == "LINE"))
                    {
                        // Type 2, from codes 10/20 (start) and 11/21 (end).
                        GraphObject AObj = new GraphObject("Line", 2);
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            var txtEx = ex.Message;
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.X = Convert.ToDouble(strData);
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.Y = Convert.ToDouble(strData);
                                        break;
                                    // The midpoint is computed when the end coordinate arrives, so
                                    // it relies on codes 10 and 20 coming before 11 and 21.
                                    case 11: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.X = Convert.ToDouble(strData);
                                        AObj.CenterPoint.X = (AObj.StartPoint.X + AObj.EndPoint.X) / 2;
                                        break;
                                    case 21: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.Y = Convert.ToDouble(strData);
                                        AObj.CenterPoint.Y = (AObj.StartPoint.Y + AObj.EndPoint.Y) / 2;
                                        break;
                                    // Line weight is parsed and not kept; a value that is not an
                                    // integer throws and ends the whole read through the outer
                                    // catch.
                                    case 370: // (Lineweight)
                                        Convert.ToInt32(strData.Replace(" ", ""));
                                        break;
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        lineCnt += 1;
                        // Lines with a colour of -1 or less are dropped on any layer, not only on
                        // known ones.
                        if ((LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].Off == true)) || (AObj.ColorIndex <= -1)) continue;
                        retObjects.Add(Transform(AObj, TransStruct));
                    }
                    //Ellipse
                    else if ((intCDXFCode == 0) && (strData == "ELLIPSE"))
                    {
                        // Type 14. Code 11/21 is the major-axis end relative to the centre and
                        // code 40 the minor-to-major ratio. The branch stores the axis vector in
                        // LineWidth (X) and TextHeight (Y), its angle in TextRotate and the ratio
                        // in Radius, and derives start and end points from codes 41 and 42, which
                        // it treats as radians.
                        GraphObject AObj = new GraphObject("Ellipse", 14);
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 100:
                                        break;
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            var txtEx = ex.Message;
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    // Centre; StartPoint starts here as well and is moved by codes
                                    // 11, 21 and 41.
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.X = Convert.ToDouble(strData);
                                        AObj.StartPoint.X = AObj.CenterPoint.X;
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.CenterPoint.Y = Convert.ToDouble(strData);
                                        AObj.StartPoint.Y = AObj.CenterPoint.Y;
                                        break;
                                    // Z is normalised but not stored.
                                    case 30: //Точка вставки Z
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        break;
                                    // StartPoint becomes the centre plus the major axis, which is
                                    // the parameter-0 point; it stays there when code 41 is 0.
                                    case 11:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.X = Convert.ToDouble(strData);
                                        AObj.LineWidth = AObj.EndPoint.X;
                                        AObj.StartPoint.X = AObj.CenterPoint.X + AObj.EndPoint.X;
                                        break;
                                    case 21:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.Y = Convert.ToDouble(strData);
                                        AObj.TextHeight = AObj.EndPoint.Y;
                                        // Any exception here is swallowed and TextRotate keeps its
                                        // previous value.
                                        try
                                        {
                                            // Axis angle in degrees. A wide ellipse (|X| > |Y|)
                                            // measures it from the X axis, a narrow one from the Y
                                            // axis: axis (4,3) gives atan(3/4) = 36.87°, and axis
                                            // (3,4) gives atan(-3/4) = -36.87°, its 53.13°
                                            // direction minus 90°. Either way the result lies
                                            // within ±45°, which keeps the cosine divisions below
                                            // away from zero.
                                            double alpha = .0;
                                            if (Math.Abs(AObj.LineWidth) > Math.Abs(AObj.TextHeight))
                                            {
                                                // Широкий
                                                if (AObj.LineWidth != .0)
                                                {
                                                    alpha = Math.Atan(AObj.TextHeight / AObj.LineWidth) * 180.0 / Math.PI;
                                                }
                                            }
                                            else
                                            {
                                                // Узкий
                                                if (AObj.TextHeight != .0)
                                                {
                                                    alpha = Math.Atan(-AObj.LineWidth / AObj.TextHeight) * 180.0 / Math.PI;
                                                }
                                            }

                                            AObj.TextRotate = alpha;
                                        }
                                        catch
                                        {
                                        }
                                        AObj.StartPoint.Y = AObj.CenterPoint.Y + AObj.EndPoint.Y;
                                        break;
                                    case 31:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        break;
                                    case 40: //Отнощение осей
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        var num = Convert.ToDouble(strData);
                                        // Radius holds the ratio here, not a length.
                                        AObj.Radius = num;
                                        if (Math.Abs(AObj.EndPoint.X) > AObj.EndPoint.Y)
                                        {
                                            AObj.EndPoint.Y = AObj.EndPoint.X * num + AObj.CenterPoint.Y;
                                            AObj.EndPoint.X = AObj.CenterPoint.X;
                                        }
                                        else
                                        {
                                            AObj.EndPoint.X = AObj.EndPoint.Y * num + AObj.CenterPoint.X;
                                            AObj.EndPoint.Y = AObj.CenterPoint.X;
                                        }

                                        // Four axis-end points around the centre, each minor end
                                        // being the axis vector turned by ±90° and scaled by the
                                        // ratio. A wide axis (4,0) with ratio 0.5 and centre (0,0)
                                        // gives (4,0), (0,-2), (-4,0), (0,2); a narrow ellipse
                                        // starts at the first minor end instead. splinePointsItem
                                        // is a struct, so each Add stores a copy and reusing the
                                        // variable does not change earlier entries.
                                        AObj.SplinePoints = new List<SplinePointsItem>();
                                        var splinePointsItem = new SplinePointsItem();

                                        if (Math.Abs(AObj.LineWidth) > Math.Abs(AObj.TextHeight))
                                        {
                                            // Широкий
                                            splinePointsItem.PointX = AObj.CenterPoint.X + AObj.LineWidth;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y + AObj.TextHeight;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X + AObj.TextHeight * AObj.Radius;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y - AObj.LineWidth * AObj.Radius;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X - AObj.LineWidth;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y - AObj.TextHeight;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X - AObj.TextHeight * AObj.Radius;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y + AObj.LineWidth * AObj.Radius;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                        }
                                        else
                                        {
                                            // Узкий
                                            splinePointsItem.PointX = AObj.CenterPoint.X + AObj.TextHeight * AObj.Radius;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y - AObj.LineWidth * AObj.Radius;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X - AObj.LineWidth;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y - AObj.TextHeight;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X - AObj.TextHeight * AObj.Radius;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y + AObj.LineWidth * AObj.Radius;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                            splinePointsItem.PointX = AObj.CenterPoint.X + AObj.LineWidth;
                                            splinePointsItem.PointY = AObj.CenterPoint.Y + AObj.TextHeight;
                                            AObj.SplinePoints.Add(splinePointsItem);
                                        }

                                        break;
                                    // Start parameter in radians. If it is nonzero, StartAngle
                                    // becomes degrees and StartPoint is rebuilt from the ellipse's
                                    // semi-axes.
                                    case 41:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        var angle = Convert.ToDouble(strData);
                                        AObj.StartAngle = angle;

                                        if (AObj.StartAngle != .0)
                                        {
                                            double delta = .0;
                                            double x0 = .0, y0 = .0, r0;
                                            // Recovers the semi-axis lengths: in the wide case the
                                            // axis X component divided by the cosine of the
                                            // rotation gives the major length, and the minor
                                            // length is that times the ratio. In the narrow case X
                                            // and Y swap roles and the parameter is shifted by
                                            // 90°, so cos(t + 90°), sin(t + 90°) = (-sin t, cos t)
                                            // lays the major axis along Y.
                                            if (Math.Abs(AObj.LineWidth) > Math.Abs(AObj.TextHeight))
                                            {
                                                // Широкий
                                                x0 = AObj.LineWidth;
                                                if (AObj.TextRotate != .0)
                                                    x0 /= Math.Cos(AObj.TextRotate / 180.0 * Math.PI);
                                                y0 = x0 * AObj.Radius;
                                            }
                                            else
                                            {
                                                // Узкий
                                                delta = Math.PI / 2.0;
                                                y0 = AObj.TextHeight;
                                                if (AObj.TextRotate != .0)
                                                    y0 /= Math.Cos(AObj.TextRotate / 180.0 * Math.PI);
                                                x0 = y0 * AObj.Radius;
                                            }

                                            AObj.StartAngle = 180.0 * AObj.StartAngle / Math.PI;

                                            r0 = angle + delta;
                                            // Point on the unrotated ellipse, then turned by
                                            // TextRotate and moved to the centre. Wide axis (2,0),
                                            // ratio 0.5, centre (1,1), t = π/2: (2·cos π/2, 1·sin
                                            // π/2) = (0,1), plus the centre gives (1,2), with
                                            // StartAngle 90°.
                                            AObj.StartPoint.X = x0 * Math.Cos(r0);
                                            AObj.StartPoint.Y = y0 * Math.Sin(r0);

                                            if (AObj.TextRotate != .0)
                                            {
                                                double x1 = AObj.StartPoint.X * Math.Cos(AObj.TextRotate / 180.0 * Math.PI) -
                                                            AObj.StartPoint.Y * Math.Sin(AObj.TextRotate / 180.0 * Math.PI);
                                                double y1 = AObj.StartPoint.X * Math.Sin(AObj.TextRotate / 180.0 * Math.PI) +
                                                            AObj.StartPoint.Y * Math.Cos(AObj.TextRotate / 180.0 * Math.PI);
                                                AObj.StartPoint.X = x1;
                                                AObj.StartPoint.Y = y1;
                                            }

                                            AObj.StartPoint.X += AObj.CenterPoint.X;
                                            AObj.StartPoint.Y += AObj.CenterPoint.Y;
                                        }

                                        break;
                                    // End parameter in radians, converted to degrees; the sweep is
                                    // end minus start, so a full ellipse with 0 and 2π gives 360°.
                                    // It uses StartAngle as code 41 left it, so 41 must come
                                    // first. Unlike code 41, the end point is recomputed even when
                                    // the parameter is 0.
                                    case 42:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);

                                        double angle1 = Convert.ToDouble(strData);

                                        AObj.EndAngle = angle1;

                                        if (AObj.EndAngle != .0)
                                            AObj.EndAngle = 180 * AObj.EndAngle / Math.PI;

                                        AObj.DeltaAngle = AObj.EndAngle - AObj.StartAngle;

                                        // Same semi-axis recovery as for code 41, with delta1
                                        // shifting the parameter by 90° for a narrow ellipse.
                                        double delta1 = .0;
                                        double x2 = .0, y2 = .0, r1;

                                        if (Math.Abs(AObj.LineWidth) > Math.Abs(AObj.TextHeight))
                                        {
                                            // Широкий
                                            x2 = AObj.LineWidth;

                                            if (AObj.TextRotate != .0)
                                                x2 /= Math.Cos(AObj.TextRotate / 180.0 * Math.PI);

                                            y2 = x2 * AObj.Radius;
                                        }
                                        else
                                        {
                                            // Узкий
                                            delta1 = Math.PI / 2.0;
                                            y2 = AObj.TextHeight;

                                            if (AObj.TextRotate != .0)
                                                y2 /= Math.Cos(AObj.TextRotate / 180.0 * Math.PI);

                                            x2 = y2 * AObj.Radius;
                                        }

                                        r1 = angle1 + delta1;
                                        AObj.EndPoint.X = x2 * Math.Cos(r1);
                                        AObj.EndPoint.Y = y2 * Math.Sin(r1);

                                        // Turned by the axis angle and moved to the centre, as for
                                        // the start point.
                                        if (AObj.TextRotate != .0)
                                        {
                                            double x3 = AObj.EndPoint.X * Math.Cos(AObj.TextRotate / 180.0 * Math.PI) -
                                                        AObj.EndPoint.Y * Math.Sin(AObj.TextRotate / 180.0 * Math.PI);
                                            double y3 = AObj.EndPoint.X * Math.Sin(AObj.TextRotate / 180.0 * Math.PI) +
                                                        AObj.EndPoint.Y * Math.Cos(AObj.TextRotate / 180.0 * Math.PI);
                                            AObj.EndPoint.X = x3;
                                            AObj.EndPoint.Y = y3;
                                        }

                                        AObj.EndPoint.X += AObj.CenterPoint.X;
                                        AObj.EndPoint.Y += AObj.CenterPoint.Y;
                                        break;
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                    case 210:
                                        AObj.ExDir1 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num1 = Convert.ToDouble(strData);
                                            AObj.ExDir1 = num1;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    case 220:
                                        AObj.ExDir2 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num1 = Convert.ToDouble(strData);
                                            AObj.ExDir2 = num1;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    // Only MirX is recorded here; this branch mirrors no
                                    // coordinates.
                                    case 230:
                                        AObj.MirX = false;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num1 = Convert.ToDouble(strData);
                                            AObj.ExDir3 = num1;
                                            if (num1 < 0) AObj.MirX = true;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        ellipseCnt += 1;
                        // Same drop rule as for lines.
                        if ((LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].Off == true)) || (AObj.ColorIndex <= -1)) continue;
                        retObjects.Add(Transform(AObj, TransStruct));
                    }
                    //MLine
                    else if ((intCDXFCode == 0) && (strData == "MLINE"))
                    {
                        GraphObject AObj = new GraphObject("MLine", 2);
                        var xLine = new List<double>();
                        var yLine = new List<double>();
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 2:
                                        break;
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    case 6: //Тип линии
                                        break;
                                    case 7: //Стиль объекта
                                        break;
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            var txtEx = ex.Message;
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    case 9:
                                        break;
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.X = Convert.ToDouble(strData);
                                        break;
                                    case 11: //Направление линии X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xLine.Add(Convert.ToDouble(strData));
                                        break;
                                    case 12: //Точка вставки X смещения
                                        break;
                                    case 13:
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.Y = Convert.ToDouble(strData);
                                        break;
                                    case 21:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yLine.Add(Convert.ToDouble(strData));
                                        break;
                                    case 22:
                                        break;
                                    case 23:
                                        break;
                                    case 33:
                                        break;
                                    case 40:
                                        break;
                                    case 41:
                                        break;
                                    case 42:
                                        break;
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                    case 70:
                                        break;
                                    case 71:
                                        break;
                                    case 72:
                                        break;
                                    case 73:
                                        break;
                                    case 74:
                                        break;
                                    case 75:
                                        break;
                                    case 100:
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);
                    }
                    //Text, MText
                    else if ((intCDXFCode == 0) && ((strData == "TEXT") || (strData == "MTEXT")))
                    {
                        // Type 20 for both TEXT and MTEXT; bIsNotMtext records which, since code
                        // 71 is read as alignment only for MTEXT.
                        GraphObject AObj = new GraphObject("Text", 20);
                        bool bIsNotMtext = (strData == "TEXT");
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 1: // Сам текст
                                        try
                                        {

                                            // Replaces the paragraph break \P with a newline and
                                            // the %%c, %%d and %%p codes with Ø, ° and ±.
                                            if (strData.Length > 0) strData = strData.Replace(@"\P", "\n");
                                            if (strData.Length > 0) strData = strData.Replace("%%c", "Ø");
                                            if (strData.Length > 0) strData = strData.Replace("%%d", "°");
                                            if (strData.Length > 0) strData = strData.Replace("%%p", "±");

                                            // Applied after the %% replacements, so a text that is
                                            // only "n" or "~" is also mapped, to Ø or °.
                                            if (strData.Length == 1)
                                            {
                                                if (strData == "n")
                                                {
                                                    strData = "Ø";
                                                }
                                                else if (strData == "~")
                                                {
                                                    strData = "°";
                                                }
                                            }


                                            // Only the first \A is checked, and only when more
                                            // than four characters follow its start; a matching
                                            // \A1;, \A2; or \A3; sets the alignment, and every
                                            // copy of that code is removed.
                                            int iDelimPosition = strData.IndexOf("\\A");
                                            if (iDelimPosition > -1)
                                                if (strData.Length > iDelimPosition + 4)
                                                {
                                                    string ss = strData.Substring(iDelimPosition, 4);
                                                    if (ss == "\\A1;")
                                                    {
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.BottomLeft;
                                                        strData = strData.Replace("\\A1;", "");
                                                    }

                                                    if (ss == "\\A2;")
                                                    {
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
                                                        strData = strData.Replace("\\A2;", "");
                                                    }

                                                    if (ss == "\\A3;")
                                                    {
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.TopLeft;
                                                        strData = strData.Replace("\\A3;", "");
                                                    }
                                                }

                                            // Each \U+XXXX becomes one character: the five
                                            // characters after \U are taken, the first of them is
                                            // dropped, and the four hex digits go to HexToUnicode,
                                            // so "\U+0041" turns into "A". Every occurrence of the
                                            // sequence is replaced before searching again.
                                            iDelimPosition = strData.IndexOf("\\U");
                                            if (iDelimPosition > -1)
                                            {
                                                var hexCode = "";
                                                var c = "";

                                                while (iDelimPosition > -1)
                                                {
                                                    if (strData.Length > iDelimPosition + 5)
                                                    {
                                                        hexCode = strData.Substring(iDelimPosition + 2, 5);
                                                        var unicode = HexToUnicode(hexCode.Substring(1));
                                                        c = unicode.ToString();
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }

                                                    if (hexCode.Length > 0)
                                                        strData = strData.Replace(@"\U" + hexCode, c);

                                                    iDelimPosition = strData.IndexOf("\\U");
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // Any exception in the conversions above is swallowed, and
                                        // Text gets strData as far as it was converted.
                                        AObj.Text = strData;
                                        break;
                                    case 2:
                                        break;
                                    case 3:
                                        break;
                                    case 4: //Стиль текса
                                        break;
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    case 6:
                                        break;
                                    case 7: //Стиль текста
                                        break;
                                    case 8:
                                        AObj.Layer = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(AObj.Layer))
                                            {
                                                AObj.ColorIndex = LayerList[AObj.Layer].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                AObj.ColorIndex = 6;
                                            }
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = 6;
                                        }
                                        break;
                                    case 9: //Текст ^header
                                        break;
                                    // The insertion point also seeds End and Center; codes 11 and
                                    // 21, if present, then move only End to the alignment point.
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.X = Convert.ToDouble(strData);
                                        AObj.EndPoint.X = AObj.StartPoint.X;
                                        AObj.CenterPoint.X = AObj.StartPoint.X;
                                        break;
                                    case 11: //Направление выравнивания X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.X = Convert.ToDouble(strData);
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.StartPoint.Y = Convert.ToDouble(strData);
                                        AObj.EndPoint.Y = AObj.StartPoint.Y;
                                        AObj.CenterPoint.Y = AObj.StartPoint.Y;
                                        break;
                                    case 21: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.EndPoint.Y = Convert.ToDouble(strData);
                                        break;
                                    case 40:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        // Text height; Transform scales it by ScaleII rather than
                                        // ScaleI.
                                        AObj.TextHeight = Convert.ToDouble(strData);
                                        break;
                                    case 41:
                                        break;
                                    case 42:
                                        break;
                                    case 43:
                                        break;
                                    // Rotation in degrees, to which Transform adds
                                    // TransStruct.Rotate.
                                    case 50:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        AObj.TextRotate = Convert.ToDouble(strData);
                                        break;
                                    case 51:
                                        break;
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(AObj.Layer) && (LayerList[AObj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[AObj.Layer].DefaultColorIndex + 1;
                                            }

                                            AObj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            AObj.ColorIndex = -2;
                                        }
                                        break;
                                    // MTEXT attachment 1 to 9 maps row by row, 1-3 top, 4-6 middle
                                    // and 7-9 bottom, each as left, center, right, so 5 is
                                    // MiddleCenter. Other numbers keep whatever alignment was set
                                    // before. A TEXT entity skips this.
                                    case 71: //Выравнивание текста
                                        try
                                        {
                                            if (!bIsNotMtext)
                                            {
                                                int textAlignNum = Convert.ToInt32(strData.Replace(" ", ""));
                                                switch (textAlignNum)
                                                {
                                                    case 1:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.TopLeft;
                                                        break;
                                                    case 2:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.TopCenter;
                                                        break;
                                                    case 3:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.TopRight;
                                                        break;
                                                    case 4:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
                                                        break;
                                                    case 5:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
                                                        break;
                                                    case 6:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.MiddleRight;
                                                        break;
                                                    case 7:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.BottomLeft;
                                                        break;
                                                    case 8:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.BottomCenter;
                                                        break;
                                                    case 9:
                                                        AObj.TextAlign = VELRETORLabel.tTextAlign.BottomRight;
                                                        break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                    case 72:
                                        break;
                                    case 100:
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        textCnt += 1;
                        // Text is dropped only when its layer is known and either Off or paired
                        // with a colour of -1 or less.
                        if (LayerList.ContainsKey(AObj.Layer))
                            if ((LayerList[AObj.Layer].Off == true) || (AObj.ColorIndex <= -1)) continue;
                        retObjects.Add(Transform(AObj, TransStruct));
                    }
                    //Polyline
                    else if ((intCDXFCode == 0) && (strData == "POLYLINE"))
                    {
                        // Old-style polyline: a POLYLINE header followed by VERTEX records up to
                        // SEQEND. Vertices are gathered into parallel lists, then each pair of
                        // neighbours becomes its own Type 5 segment, or a Type 6 arc when it
                        // carries a bulge.
                        bool bIsCloseExist = false;
                        int icol = 0;
                        string layerName = "";
                        // In the segment loop below, firstPoint is the current vertex and
                        // secondPoint the previous one.
                        DoublePoint firstPoint = new DoublePoint(.0, .0);
                        DoublePoint secondPoint = new DoublePoint(.0, .0);
                        // Bulge read from code 42, waiting for the next vertex's Y coordinate.
                        double dVertex_Bulge = .0;
                        double dLineWidth = .0;
                        GraphObject AObj = new GraphObject();
                        var xVertex = new List<double>();
                        var yVertex = new List<double>();
                        var bulgeVertex = new List<double>();
                        var radiusVertex = new List<double>();
                        // False while the header is read; its own 10/20/30 values are parsed and
                        // discarded. The first VERTEX turns it on.
                        bool bReadVertexCoord = false;
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();

                            // VERTEX arrives with code 0; this check comes before the code test,
                            // and the loop condition below keeps reading through such records.
                            if (strData == "VERTEX")
                                bReadVertexCoord = true;

                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    // Each VERTEX also carries code 8, so layerName ends as the
                                    // last one read. A layer missing from LayerList is added to
                                    // the caller's table with this colour, and the drop check
                                    // below indexes the table by it.
                                    case 8:
                                        layerName = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(layerName))
                                            {
                                                icol = LayerList[layerName].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                icol = 6;
                                            }
                                        }
                                        catch
                                        {
                                            icol = 6;
                                        }

                                        if (!LayerList.ContainsKey(layerName))
                                        {
                                            LayerProperties newLay = new LayerProperties(true);
                                            newLay.Name = layerName;
                                            newLay.DefaultColorIndex = icol;
                                            LayerList.Add(newLay.Name, newLay); //Добавление нового слоя
                                        }
                                        break;
                                    // Header coordinates are parsed and thrown away, which still
                                    // requires them to be numbers.
                                    case 10: //Координата X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        if (bReadVertexCoord)
                                        {
                                            xVertex.Add(Convert.ToDouble(strData));
                                        }
                                        else
                                        {
                                            Convert.ToDouble(strData);
                                        }
                                        break;
                                    case 20: //Координата Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        if (!bReadVertexCoord)
                                        {
                                            Convert.ToDouble(strData);
                                        }
                                        else
                                        {
                                            // A pending bulge belongs to the previous vertex and
                                            // describes the arc from it to this one, so it is
                                            // stored at this vertex's index; bulgeVertex[i] and
                                            // radiusVertex[i] thus describe the segment ending at
                                            // vertex i.
                                            yVertex.Add(Convert.ToDouble(strData));
                                            if (dVertex_Bulge != .0)
                                            {
                                                // Bulge is tan(θ/4) of the included angle θ, so θ =
                                                // 4·atan(bulge), and the radius from chord c is c /
                                                // (2·sin(θ/2)), computed as sqrt(c² / (2(1 - cos
                                                // θ))). Bulge 1 on the chord (0,0)-(2,0) gives θ = π
                                                // and radius sqrt(4 / 4) = 1.
                                                double norm_angle = 4.0 * Math.Atan(dVertex_Bulge);
                                                var xNow = xVertex[xVertex.Count - 1];
                                                var yNow = yVertex[yVertex.Count - 1];
                                                var xPrev = xVertex[xVertex.Count - 2];
                                                var yPrev = yVertex[yVertex.Count - 2];

                                                double norm_radius = Math.Sqrt(((xNow - xPrev) * (xNow - xPrev) + (yNow - yPrev) * (yNow - yPrev)) /
                                                                               (2 * (1 - Math.Cos(norm_angle))));

                                                // A sweep beyond 180°, that is |bulge| > 1, is
                                                // marked by a negative radius; the angle is stored
                                                // in degrees with its sign, negative for clockwise.
                                                if (Math.Abs(norm_angle) > Math.PI)
                                                    norm_radius = -norm_radius;

                                                norm_angle = norm_angle * 180 / Math.PI;

                                                bulgeVertex.Add(norm_angle);
                                                radiusVertex.Add(norm_radius);
                                                // Consumed here, so later vertices without code 42
                                                // get straight segments.
                                                dVertex_Bulge = .0;
                                            }
                                            else
                                            {
                                                bulgeVertex.Add(.0);
                                                radiusVertex.Add(.0);
                                            }
                                        }
                                        break;
                                    case 30:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        if (!bReadVertexCoord)
                                        {
                                            Convert.ToDouble(strData);
                                        }
                                        break;
                                    case 42: //Bulge
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dVertex_Bulge = Convert.ToDouble(strData);
                                        break;
                                    // Constant width; the last value read applies to every
                                    // segment.
                                    case 43: //Ширина грани
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dLineWidth = Convert.ToDouble(strData);
                                        break;
                                    // Same colour rule as elsewhere, kept in icol and copied later
                                    // to every segment.
                                    case 62:
                                        try
                                        {
                                            icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(layerName) && (LayerList[layerName].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[layerName].DefaultColorIndex + 1;
                                            }

                                            icol = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            icol = -2;
                                        }

                                        // Adds the layer only if code 8 has not already done so.
                                        if (!LayerList.ContainsKey(layerName))
                                        {
                                            LayerProperties newLay = new LayerProperties(true);
                                            newLay.Name = layerName;
                                            newLay.DefaultColorIndex = icol;
                                            LayerList.Add(newLay.Name, newLay); //Добавление нового слоя
                                        }
                                        break;
                                    // Closed when any flag value in the entity is exactly 1, or
                                    // when the header's flags, read before the first VERTEX, have
                                    // bit 1 set.
                                    case 70:
                                        if (Convert.ToInt32(strData) == 1 || (!bReadVertexCoord && (Convert.ToInt32(strData) & 1) == 1))
                                        {
                                            bIsCloseExist = true;
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0 || strData == "VERTEX");

                        // The bulge still pending belongs to the last vertex and shapes the
                        // closing segment.
                        if (bIsCloseExist)
                        {
                            AddClosingSegment(xVertex, yVertex, bulgeVertex, radiusVertex, dVertex_Bulge);
                        }

                        // Walks neighbours, with secondPoint as the previous vertex and firstPoint
                        // as the current one; polylineCnt counts segments, not polylines.
                        for (int i = 0; i < xVertex.Count; i++)
                        {
                            if (i == 0)
                            {
                                secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                                continue;
                            }

                            firstPoint = new DoublePoint(xVertex[i], yVertex[i]);
                            // Each segment is a separate GraphObject; PolyIndex numbers them from
                            // 0 in vertex order, with the closing segment last.
                            AObj = new GraphObject("PolyLine", 5);
                            AObj.PolyIndex = i - 1;
                            AObj.ColorIndex = icol;
                            AObj.Layer = layerName;
                            AObj.LineWidth = dLineWidth;
                            AObj.StartPoint = secondPoint;
                            AObj.EndPoint = firstPoint;
                            if (Math.Abs(bulgeVertex[i]) > 0)
                            {
                                AObj.DeltaAngle = bulgeVertex[i];
                                AObj.Radius = Math.Abs(radiusVertex[i]);
                                AObj.Name = "Arc";
                                AObj.Type = 6;
                                // Radius keeps its sign here, which CalccenterPoint uses only when
                                // the chord is longer than the diameter.
                                AObj.CenterPoint = CalccenterPoint(secondPoint, firstPoint, radiusVertex[i], bulgeVertex[i]);

                                // Start angle from the start point's position on the circle. Sine
                                // and cosine are clamped to [-1, 1] against rounding, and the
                                // quadrant picks the formula: sin -0.5 with cos 0.866 gives 360 -
                                // 30 = 330°, and sin -0.5 with cos -0.866 gives 180 + 30 = 210°.
                                double sin, cos;
                                sin = (AObj.StartPoint.Y - AObj.CenterPoint.Y) / AObj.Radius;
                                if (sin > 1) sin = 1; if (sin < -1) sin = -1;
                                cos = (AObj.StartPoint.X - AObj.CenterPoint.X) / AObj.Radius;
                                if (cos > 1) cos = 1; if (cos < -1) cos = -1;

                                if ((sin >= 0) && (cos >= 0))
                                    AObj.StartAngle = (180.0 * Math.Asin(sin) / Math.PI);

                                if ((sin >= 0) && (cos < 0))
                                    AObj.StartAngle = (180.0 - 180.0 * Math.Asin(sin) / Math.PI);

                                if ((sin < 0) && (cos >= 0))
                                    AObj.StartAngle = (360 + 180.0 * Math.Asin(sin) / Math.PI);

                                if ((sin < 0) && (cos < 0))
                                    AObj.StartAngle = (180 - 180.0 * Math.Asin(sin) / Math.PI);

                                // Example: bulge 1 from (0,0) to (2,0) has sweep 180°, radius 1
                                // and centre (1,0); the start point gives sin 0 and cos -1, so
                                // 180°, and the end is 360°, stored as 0° after RePeriod, running
                                // through 270° below the chord.
                                AObj.EndAngle = AObj.StartAngle + AObj.DeltaAngle;

                                // A clockwise arc is stored counterclockwise: the angles and end
                                // points swap, while DeltaAngle stays negative.
                                if (AObj.DeltaAngle < 0)
                                {
                                    double dtemp = AObj.StartAngle;
                                    AObj.StartAngle = AObj.EndAngle;
                                    AObj.EndAngle = dtemp;
                                    AObj.StartPoint = firstPoint;
                                    AObj.EndPoint = secondPoint;
                                }

                                AObj.StartAngle = RePeriod(AObj.StartAngle);
                                AObj.EndAngle = RePeriod(AObj.EndAngle);
                            }

                            polylineCnt += 1;
                            // The layer is indexed directly; it was added to LayerList above when
                            // code 8 named an unknown one.
                            if (!LayerList[AObj.Layer].Off && AObj.ColorIndex > -1)
                                retObjects.Add(Transform(AObj, TransStruct));

                            secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                        }
                    }
                    else if ((intCDXFCode == 0) && (strData == "LWPOLYLINE"))
                    {
                        // Lightweight polyline: one record with repeated 10/20 vertex pairs,
                        // handled like POLYLINE except that unknown layers are not added to
                        // LayerList and segments on them are kept whatever their colour.
                        bool bIsCloseExist = false;
                        int icol = 0;
                        string layerName = "";
                        DoublePoint firstPoint = new DoublePoint(.0, .0);
                        DoublePoint secondPoint = new DoublePoint(.0, .0);
                        double dVertex_Bulge = .0;
                        double dLineWidth = .0;
                        GraphObject AObj = new GraphObject();
                        var xVertex = new List<double>();
                        var yVertex = new List<double>();
                        var bulgeVertex = new List<double>();
                        var radiusVertex = new List<double>();
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    // Unlike POLYLINE, an unknown layer is not added to LayerList
                                    // here.
                                    case 8:
                                        layerName = strData;

                                        try
                                        {
                                            if (LayerList.ContainsKey(layerName))
                                            {
                                                icol = LayerList[layerName].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                icol = 6;
                                            }
                                        }
                                        catch
                                        {
                                            icol = 6;
                                        }

                                        break;
                                    case 10: //Координата X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 20: //Координата Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        // Same bulge conversion as in POLYLINE; the pending bulge
                                        // belongs to the previous vertex.
                                        if (dVertex_Bulge != .0)
                                        {
                                            double norm_angle = 4.0 * Math.Atan(dVertex_Bulge);
                                            var xNow = xVertex[xVertex.Count - 1];
                                            var yNow = yVertex[yVertex.Count - 1];
                                            var xPrev = xVertex[xVertex.Count - 2];
                                            var yPrev = yVertex[yVertex.Count - 2];

                                            var v1 = Math.Cos(norm_angle);
                                            double norm_radius = Math.Sqrt(((xNow - xPrev) * (xNow - xPrev) + (yNow - yPrev) * (yNow - yPrev)) /
                                                                           (2 * (1 - v1)));

                                            if (Math.Abs(norm_angle) > Math.PI)
                                                norm_radius = -norm_radius;

                                            norm_angle = norm_angle * 180 / Math.PI;

                                            bulgeVertex.Add(norm_angle);
                                            radiusVertex.Add(norm_radius);
                                            dVertex_Bulge = .0;
                                        }
                                        else
                                        {
                                            bulgeVertex.Add(.0);
                                            radiusVertex.Add(.0);
                                        }
                                        break;
                                    case 42: //Bulge
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dVertex_Bulge = Convert.ToDouble(strData);
                                        break;
                                    case 43: //Ширина грани
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dLineWidth = Convert.ToDouble(strData);
                                        break;
                                    case 62:
                                        try
                                        {
                                            icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(layerName) && (LayerList[layerName].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[layerName].DefaultColorIndex + 1;
                                            }

                                            icol = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            icol = -2;
                                        }
                                        break;
                                    // Bit 1 of the flags marks a closed polyline.
                                    case 70:
                                        if ((Convert.ToInt32(strData) & 1) == 1)
                                        {
                                            bIsCloseExist = true;
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        if (bIsCloseExist)
                        {
                            AddClosingSegment(xVertex, yVertex, bulgeVertex, radiusVertex, dVertex_Bulge);
                        }

                        // Same segment walk as for POLYLINE.
                        for (int i = 0; i < xVertex.Count; i++)
                        {
                            if (i == 0)
                            {
                                secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                                continue;
                            }

                            firstPoint = new DoublePoint(xVertex[i], yVertex[i]);
                            AObj = new GraphObject("PolyLine", 5);
                            AObj.ColorIndex = icol;
                            AObj.Layer = layerName;
                            AObj.LineWidth = dLineWidth;
                            AObj.PolyIndex = i - 1;
                            AObj.StartPoint = secondPoint;
                            AObj.EndPoint = firstPoint;
                            if (Math.Abs(bulgeVertex[i]) > 0)
                            {
                                AObj.DeltaAngle = bulgeVertex[i];
                                AObj.Radius = Math.Abs(radiusVertex[i]);
                                AObj.Name = "Arc";
                                AObj.Type = 6;
                                AObj.CenterPoint = CalccenterPoint(secondPoint, firstPoint, radiusVertex[i], bulgeVertex[i]);

                                double sin, cos;
                                sin = (AObj.StartPoint.Y - AObj.CenterPoint.Y) / AObj.Radius;
                                if (sin > 1) sin = 1; if (sin < -1) sin = -1;
                                cos = (AObj.StartPoint.X - AObj.CenterPoint.X) / AObj.Radius;
                                if (cos > 1) cos = 1; if (cos < -1) cos = -1;

                                if ((sin >= 0) && (cos >= 0))
                                    AObj.StartAngle = (180 * Math.Asin(sin) / Math.PI);

                                if ((sin >= 0) && (cos < 0))
                                    AObj.StartAngle = (180 - 180 * Math.Asin(sin) / Math.PI);

                                if ((sin < 0) && (cos >= 0))
                                    AObj.StartAngle = (360 + 180 * Math.Asin(sin) / Math.PI);

                                if ((sin < 0) && (cos < 0))
                                    AObj.StartAngle = (180 - 180 * Math.Asin(sin) / Math.PI);

                                AObj.EndAngle = AObj.StartAngle + AObj.DeltaAngle;

                                if (AObj.DeltaAngle < 0)
                                {
                                    double dtemp = AObj.StartAngle;
                                    AObj.StartAngle = AObj.EndAngle;
                                    AObj.EndAngle = dtemp;
                                    AObj.StartPoint = firstPoint;
                                    AObj.EndPoint = secondPoint;
                                }

                                AObj.StartAngle = RePeriod(AObj.StartAngle);
                                AObj.EndAngle = RePeriod(AObj.EndAngle);
                            }

                            polylineCnt += 1;
                            // Segments on layers not in LayerList are kept; on known layers they
                            // need the layer on and a colour above -1.
                            if (!LayerList.ContainsKey(AObj.Layer) || (!LayerList[AObj.Layer].Off && AObj.ColorIndex > -1))
                                retObjects.Add(Transform(AObj, TransStruct));

                            secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                        }
                    }
                    else if ((intCDXFCode == 0) && (strData == "SOLID"))
                    {
                        // Up to four corners, from codes 10/20 to 13/23, taken in the order read,
                        // closed back to the first and emitted as Type 15 edges, one per
                        // neighbouring pair. All edges share the entity's handle, colour and
                        // extrusion.
                        int icol = 0;
                        string strLayName = "";
                        DoublePoint firstPoint = new DoublePoint(.0, .0);
                        DoublePoint secondPoint = new DoublePoint(.0, .0);
                        GraphObject AObj = new GraphObject();
                        var xVertex = new List<double>();
                        var yVertex = new List<double>();
                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 39:
                                        break;
                                    case 100:
                                        break;
                                    case 5:
                                        AObj.Handle = strData;
                                        break;
                                    case 8:
                                        strLayName = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(strLayName))
                                            {
                                                icol = LayerList[strLayName].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                icol = 6;
                                            }
                                        }
                                        catch
                                        {
                                            icol = 6;
                                        }
                                        break;
                                    // Corners are appended in code order, so 10, 11, 12, 13 give
                                    // the ring 1-2-3-4-1.
                                    case 10: //Координата X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 20: //Координата Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 11: //Координата точки 2 X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 21: //Координата точки 2 Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 12: //Координата точки 3 X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 22: //Координата точки 3 Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 13: //Координата точки 4 X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 23: //Координата точки 4 Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    // Same colour rule as for polylines, kept in icol for every
                                    // edge.
                                    case 62:
                                        try
                                        {
                                            icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(strLayName) && (LayerList[strLayName].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[strLayName].DefaultColorIndex + 1;
                                            }

                                            icol = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            icol = -2;
                                        }
                                        break;
                                    case 210:
                                        AObj.ExDir1 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir1 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    case 220:
                                        AObj.ExDir2 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir2 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                    // ExDir3 is preset to -2 here like the other two components.
                                    case 230:
                                        AObj.ExDir3 = -2;

                                        try
                                        {
                                            if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                            if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                            var num = Convert.ToDouble(strData);
                                            AObj.ExDir3 = num;
                                        }
                                        catch
                                        {
                                            // ignored
                                        }
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        // Closes the ring; a solid whose fourth corner repeats the third gets a
                        // zero-length edge there, which the Equals check below skips.
                        xVertex.Add(xVertex[0]);
                        yVertex.Add(yVertex[0]);

                        for (int i = 0; i < xVertex.Count; i++)
                        {
                            if (i == 0)
                            {
                                secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                                continue;
                            }

                            firstPoint = new DoublePoint(xVertex[i], yVertex[i]);
                            // Each edge is a new object rather than a copy of AObj, which only
                            // collects the handle and extrusion.
                            GraphObject solidObj = new GraphObject("Solid", 15);
                            solidObj.ColorIndex = icol;
                            solidObj.Layer = strLayName;
                            solidObj.Handle = AObj.Handle;
                            solidObj.StartPoint = secondPoint;
                            solidObj.EndPoint = firstPoint;
                            solidObj.ExDir1 = AObj.ExDir1;
                            solidObj.ExDir2 = AObj.ExDir2;
                            solidObj.ExDir3 = AObj.ExDir3;

                            // Equal end points, compared field by field, give no edge and are not
                            // counted.
                            if (!secondPoint.Equals(firstPoint))
                            {
                                solidCnt += 1;
                                if (!LayerList[solidObj.Layer].Off && icol > -1)
                                    retObjects.Add(Transform(solidObj, TransStruct));
                            }

                            secondPoint = new DoublePoint(xVertex[i], yVertex[i]);
                        }
                    }
                    //Spline
                    else if ((intCDXFCode == 0) && (strData == "SPLINE"))
                    {
                        // Codes 10/20/30 are control points and 11/21/31 a second point list. Each
                        // code-11 point is emitted as a Type 8 object, then one Type 7 object
                        // whose SplinePoints hold all control points with their bulge radius and
                        // angle.
                        string strHandle = "";
                        string strLayName = "";
                        bool bIsClosed = false;
                        int icol = 0;
                        double dVertex_Bulge = .0;
                        double dLineWidth = .0;
                        GraphObject AObj = new GraphObject();
                        var xVertex = new List<double>();
                        var yVertex = new List<double>();
                        var zVertex = new List<double>();
                        var xKnotPoints = new List<double>();
                        var yKnotPoints = new List<double>();
                        var zKnotPoints = new List<double>();
                        var bulgeVertex = new List<double>();
                        var radiusVertex = new List<double>();

                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 39:
                                        break;
                                    case 100:
                                        break;
                                    case 5:
                                        AObj.Handle = strData;
                                        strHandle = strData;
                                        break;
                                    case 8:
                                        strLayName = strData;
                                        try
                                        {
                                            if (LayerList.ContainsKey(strLayName))
                                            {
                                                icol = LayerList[strLayName].DefaultColorIndex;
                                            }
                                            else
                                            {
                                                icol = 6;
                                            }
                                        }
                                        catch
                                        {
                                            icol = 6;
                                        }
                                        break;
                                    case 10: //Координата X вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 20: //Координата Y вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yVertex.Add(Convert.ToDouble(strData));
                                        // Unlike the polyline branches, a bulge needs at least two
                                        // points already read, and the pending value stays set
                                        // after use.
                                        if ((dVertex_Bulge != .0) && (xVertex.Count > 1) && (yVertex.Count > 1))
                                        {
                                            double norm_angle = 4.0 * Math.Atan(dVertex_Bulge);
                                            var xNow = xVertex[xVertex.Count - 1];
                                            var yNow = yVertex[yVertex.Count - 1];
                                            var xPrev = xVertex[xVertex.Count - 2];
                                            var yPrev = yVertex[yVertex.Count - 2];

                                            double norm_radius = Math.Sqrt(((xNow - xPrev) * (xNow - xPrev) + (yNow - yPrev) * (yNow - yPrev)) /
                                                                           (2 * (1 - Math.Cos(norm_angle))));

                                            if (Math.Abs(norm_angle) > Math.PI)
                                                norm_radius = -norm_radius;

                                            norm_angle = norm_angle * 180 / Math.PI;

                                            bulgeVertex.Add(norm_angle);
                                            radiusVertex.Add(norm_radius);
                                        }
                                        else
                                        {
                                            bulgeVertex.Add(.0);
                                            radiusVertex.Add(.0);
                                        }
                                        break;
                                    case 30: //Координата Z вершины
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        // Z of each control point, kept in SplinePoints.
                                        zVertex.Add(Convert.ToDouble(strData));
                                        break;
                                    case 11:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        xKnotPoints.Add(Convert.ToDouble(strData));
                                        break;
                                    case 21:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        yKnotPoints.Add(Convert.ToDouble(strData));
                                        break;
                                    case 31:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        zKnotPoints.Add(Convert.ToDouble(strData));
                                        break;
                                    // Code 41 is kept in LineWidth of every object emitted for
                                    // this spline.
                                    case 41:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dLineWidth = Convert.ToDouble(strData);
                                        break;
                                    case 42:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        dVertex_Bulge = Convert.ToDouble(strData);
                                        break;
                                    case 62:
                                        try
                                        {
                                            icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(strLayName) && (LayerList[strLayName].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[strLayName].DefaultColorIndex + 1;
                                            }

                                            icol = Math.Abs(icol) - 1;
                                        }
                                        catch
                                        {
                                            icol = -2;
                                        }
                                        break;
                                    // Bit 1 marks a closed spline; the first control point, with
                                    // its Z, radius and angle, is then repeated at the end, which
                                    // needs an entry 0 in every parallel list.
                                    case 70:
                                        if ((Convert.ToInt32(strData) & 1) == 1)
                                        {
                                            bIsClosed = true;
                                        }
                                        break;
                                    // The counts are parsed to check that they are integers and
                                    // then discarded.
                                    case 73: //Кол-во объектов
                                        Convert.ToInt32(strData.Replace(" ", ""));
                                        break;
                                    case 74: //Кол-во объектов
                                        Convert.ToInt32(strData.Replace(" ", ""));
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        // splineCnt counts entities; pointsCnt below counts control points,
                        // including a repeated closing point.
                        splineCnt += 1;
                        if (bIsClosed)
                        {
                            xVertex.Add(xVertex[0]);
                            yVertex.Add(yVertex[0]);
                            zVertex.Add(zVertex[0]);
                            bulgeVertex.Add(bulgeVertex[0]);
                            radiusVertex.Add(radiusVertex[0]);
                        }

                        // Each code-11 point becomes its own Type 8 object at StartPoint, reading
                        // the Y list at the same index.
                        for (int i = 0; i < xKnotPoints.Count; i++)
                        {
                            AObj = new GraphObject("Point2", 8);
                            AObj.Handle = strHandle;
                            AObj.ColorIndex = icol;
                            AObj.Layer = strLayName;
                            AObj.LineWidth = dLineWidth;
                            AObj.StartPoint.X = xKnotPoints[i];
                            AObj.StartPoint.Y = yKnotPoints[i];
                            if (!LayerList[AObj.Layer].Off && AObj.ColorIndex > -1)
                                retObjects.Add(Transform(AObj, TransStruct));
                        }

                        // Start and End hold the first and last control points; the full list
                        // travels in SplinePoints, which Transform does not move.
                        if (xVertex.Count > 0)
                        {
                            pointsCnt += xVertex.Count;
                            AObj = new GraphObject("Point", 7);
                            AObj.Handle = strHandle;
                            AObj.ColorIndex = icol;
                            AObj.Layer = strLayName;
                            AObj.LineWidth = dLineWidth;
                            AObj.StartPoint.X = xVertex[0];
                            AObj.StartPoint.Y = yVertex[0];
                            AObj.EndPoint.X = xVertex[xVertex.Count - 1];
                            AObj.EndPoint.Y = yVertex[yVertex.Count - 1];
                            AObj.SplinePoints = new List<SplinePointsItem>();
                            var splinePointsItem = new SplinePointsItem();
                            // One entry per control point, reading all five parallel lists at the
                            // same index.
                            for (int i = 0; i < xVertex.Count; i++)
                            {
                                splinePointsItem = new SplinePointsItem();
                                splinePointsItem.PointX = xVertex[i];
                                splinePointsItem.PointY = yVertex[i];
                                splinePointsItem.PointZ = zVertex[i];
                                splinePointsItem.Radius = radiusVertex[i];
                                splinePointsItem.Alpha = bulgeVertex[i];
                                AObj.SplinePoints.Add(splinePointsItem);
                            }

                            if (!LayerList[AObj.Layer].Off && AObj.ColorIndex > -1)
                                retObjects.Add(Transform(AObj, TransStruct));
                        }
                    }

                    // Leader
                    else if ((intCDXFCode == 0) && (strData == "LEADER"))
                    {
                        // Type 16. Every code 10/20 pair appends a vertex, and code 76 gives the
                        // vertex count. With a count, one object is emitted per neighbouring pair
                        // of vertices; without one, a single object from the last 10/20 to the
                        // last 11/21.
                        var obj = new GraphObject("Leader", 16);
                        obj.Layer = "";
                        var xLine = new List<double>();
                        var yLine = new List<double>();
                        var zLine = new List<double>();
                        int iNumPoints = -1;

                        do
                        {
                            intCDXFCode = ReadCode(ReadFromFile);
                            strData = ReadFromFile.ReadLine();
                            if (intCDXFCode > 0)
                            {
                                switch (intCDXFCode)
                                {
                                    case 3:
                                        break;
                                    case 4:
                                        break;
                                    case 5:
                                        obj.Handle = strData;
                                        break;
                                    case 6:
                                        break;
                                    case 7:
                                        break;
                                    // Colour comes from the layer only when the layer is known
                                    // with a default above -1; otherwise it stays -1 from the
                                    // constructor, which the drop check below still accepts.
                                    case 8:
                                        obj.Layer = strData;
                                        if (LayerList.ContainsKey(obj.Layer) && LayerList[obj.Layer].DefaultColorIndex > -1)
                                        {
                                            obj.ColorIndex = LayerList[obj.Layer].DefaultColorIndex;
                                        }

                                        break;
                                    case 9:
                                        break;
                                    // Each 10/20 pair also overwrites StartPoint, so without code
                                    // 76 the object starts at the last vertex.
                                    case 10: //Точка вставки X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        obj.StartPoint.X = Convert.ToDouble(strData);
                                        xLine.Add(obj.StartPoint.X);
                                        break;
                                    case 11: //Направление линии X
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        obj.EndPoint.X = Convert.ToDouble(strData);
                                        break;
                                    case 12: //Точка вставки X смещения
                                        break;
                                    case 13:
                                        break;
                                    case 14:
                                        break;
                                    case 15:
                                        break;
                                    case 16:
                                        break;
                                    case 17:
                                        break;
                                    case 18:
                                        break;
                                    case 19:
                                        break;
                                    case 20: //Точка вставки Y
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        obj.StartPoint.Y = Convert.ToDouble(strData);
                                        yLine.Add(obj.StartPoint.Y);
                                        break;
                                    case 21:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        obj.EndPoint.Y = Convert.ToDouble(strData);
                                        break;
                                    case 22:
                                        break;
                                    case 23:
                                        break;
                                    // Z values are collected but not used for the emitted
                                    // segments.
                                    case 30: //Точка вставки Z
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        zLine.Add(Convert.ToDouble(strData));
                                        break;
                                    case 31:
                                        break;
                                    case 32:
                                        break;
                                    case 33:
                                        break;
                                    case 40:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        Convert.ToDouble(strData);
                                        break;
                                    case 41:
                                        if (cDevSep != '.') strData = strData.Replace('.', cDevSep);
                                        if (cDevSep != ',') strData = strData.Replace(',', cDevSep);
                                        Convert.ToDouble(strData);
                                        break;
                                    case 42:
                                        break;
                                    case 43:
                                        break;
                                    case 44:
                                        break;
                                    case 62:
                                        try
                                        {
                                            int icol = Convert.ToInt32(strData.Replace(" ", ""));
                                            if ((icol == 0) && LayerList.ContainsKey(obj.Layer) && (LayerList[obj.Layer].DefaultColorIndex > -1))
                                            {
                                                icol = LayerList[obj.Layer].DefaultColorIndex + 1;
                                            }

                                            obj.ColorIndex = Math.Abs(icol) - 1;
                                        }
                                        catch (Exception ex)
                                        {
                                            var txtEx = ex.Message;
                                            obj.ColorIndex = -2;
                                        }
                                        break;
                                    case 70:
                                        break;
                                    case 71: // не ноль, если направлена "стрелка". в 2d плоскости.
                                        break;
                                    case 72:
                                        break;
                                    case 73:
                                        break;
                                    case 74:
                                        break;
                                    case 75:
                                        break;
                                    // Vertex count, checked against the lists after the record is
                                    // read.
                                    case 76: //кол-во вершин
                                        iNumPoints = Convert.ToInt32(strData.Replace(" ", ""));
                                        break;
                                    case 77:
                                        break;
                                    case 100:
                                        break;
                                }
                            }
                        } while (intCDXFCode > 0);

                        leaderCnt += 1;
                        // A count that differs from the number of vertices read, or X and Y lists
                        // of different lengths, drops the whole leader after it has been counted.
                        if (iNumPoints > -1)
                            if ((xLine.Count != yLine.Count) || (iNumPoints != xLine.Count))
                                continue;
                        if (iNumPoints > -1)
                        {
                            int j = 0;
                            // j walks the pairs (0,1), (1,2) and so on, so 3 vertices give 2
                            // segments. obj is a struct and Transform returns a new value, so
                            // reusing obj for each pair leaves earlier results unchanged.
                            while ((j + 1) < iNumPoints)
                            {
                                obj.StartPoint.X = xLine[j];
                                obj.StartPoint.Y = yLine[j];
                                j++;
                                obj.EndPoint.X = xLine[j];
                                obj.EndPoint.Y = yLine[j];
                                obj.CenterPoint.X = (obj.StartPoint.X + obj.EndPoint.X) / 2;
                                obj.CenterPoint.Y = (obj.StartPoint.Y + obj.EndPoint.Y) / 2;
                                // Leaders need a known layer that is on; a colour of -1 passes and
                                // -2 does not.
                                if (LayerList.ContainsKey(obj.Layer) && (LayerList[obj.Layer].Off == false) && (obj.ColorIndex >= -1))
                                    retObjects.Add(Transform(obj, TransStruct));
                            }
                        }
                        else
                        {
                            // Without code 76 a single object is emitted as read.
                            if (LayerList.ContainsKey(obj.Layer) && (LayerList[obj.Layer].Off == false) && (obj.ColorIndex >= -1))
                                retObjects.Add(Transform(obj, TransStruct));
                        }
                    }

                    else if (intCDXFCode == 0)
                    {
                        // Any other entity name: one pair is read here, and the outer loop reads
                        // on pair by pair until a code 0 names a supported entity.
                        intCDXFCode = ReadCode(ReadFromFile);
                        strData = ReadFromFile.ReadLine();
                    }
                }

                ReadFromFile.Close();
            }
            catch
            {
                // A bad value ends the reading; the file is released all the same.
                if (ReadFromFile != null) ReadFromFile.Close();
            }

            // The counts are in a fixed order that callers index by position, and they are
            // filled also when a bad value ends the reading. circCnt is never increased, because
            // circles are counted in arcCnt.
            listElementsCt.Clear();
            listElementsCt.Add(pointCnt);
            listElementsCt.Add(lineCnt);
            listElementsCt.Add(polylineCnt);
            listElementsCt.Add(arcCnt);
            listElementsCt.Add(ellipseCnt);
            listElementsCt.Add(splineCnt);
            listElementsCt.Add(pointsCnt);
            listElementsCt.Add(circCnt);
            listElementsCt.Add(textCnt);
            listElementsCt.Add(solidCnt);
            listElementsCt.Add(leaderCnt);

            // Objects are in file order, each holding values already moved by TransStruct.
            return retObjects;
        }

        /// <summary>
        /// Copies all fields into a fresh value and moves the three points through PointTrans.
        /// Angles gain TransStruct.Rotate and DeltaAngle is kept; Radius and LineWidth scale by
        /// ScaleI and TextHeight by ScaleII, so with unequal scales a circle keeps a radius scaled
        /// by ScaleI alone. SplinePoints is assigned as the same list, so its points stay in file
        /// coordinates and are shared with the input.
        /// </summary>
        private GraphObject Transform(GraphObject CurrentObject, TransformStruct TransStruct)
        {
            GraphObject obj = new GraphObject();
            DPoint dPoint = new DPoint();
            dPoint = PointTrans(CurrentObject.CenterPoint.X, CurrentObject.CenterPoint.Y, TransStruct);
            obj.CenterPoint.X = dPoint.X;
            obj.CenterPoint.Y = dPoint.Y;
            dPoint = new DPoint();
            dPoint = PointTrans(CurrentObject.EndPoint.X, CurrentObject.EndPoint.Y, TransStruct);
            obj.EndPoint.X = dPoint.X;
            obj.EndPoint.Y = dPoint.Y;
            dPoint = new DPoint();
            dPoint = PointTrans(CurrentObject.StartPoint.X, CurrentObject.StartPoint.Y, TransStruct);
            obj.StartPoint.X = dPoint.X;
            obj.StartPoint.Y = dPoint.Y;

            obj.EndAngle = CurrentObject.EndAngle + TransStruct.Rotate;
            obj.StartAngle = CurrentObject.StartAngle + TransStruct.Rotate;
            obj.DeltaAngle = CurrentObject.DeltaAngle;
            obj.ColorIndex = CurrentObject.ColorIndex;
            obj.FontName = CurrentObject.FontName;
            obj.Layer = CurrentObject.Layer;
            obj.LineWidth = CurrentObject.LineWidth * TransStruct.ScaleI;
            obj.Name = CurrentObject.Name;
            obj.Type = CurrentObject.Type;
            obj.Radius = CurrentObject.Radius * TransStruct.ScaleI;
            obj.Text = CurrentObject.Text;
            obj.TextHeight = CurrentObject.TextHeight * TransStruct.ScaleII;
            obj.TextRotate = CurrentObject.TextRotate + TransStruct.Rotate;
            obj.TextAlign = CurrentObject.TextAlign;
            obj.Handle = CurrentObject.Handle;
            obj.ExDir1 = CurrentObject.ExDir1;
            obj.ExDir2 = CurrentObject.ExDir2;
            obj.ExDir3 = CurrentObject.ExDir3;
            obj.MirX = CurrentObject.MirX;
            obj.PolyIndex = CurrentObject.PolyIndex;
            obj.SplinePoints = CurrentObject.SplinePoints;

            return obj;
        }

        /// <summary>
        /// Rotates about the origin by Rotate degrees counterclockwise, then scales and offsets
        /// each axis, and last negates X when MirrorI is set. Example: (1,0) with Rotate 90, ScaleI
        /// 2, OffsetI 5, ScaleII 3 and OffsetII 1 rotates to about (0,1), giving X = 5 and Y = 4;
        /// mirrored, X = -5.
        /// </summary>
        private DPoint PointTrans(double CurrentPointX, double CurrentPointY, TransformStruct TransStruct)
        {
            DPoint dPoint = new DPoint();
            double angle = Math.PI * TransStruct.Rotate / (double)180;
            dPoint.X = CurrentPointX * Math.Cos(angle) - CurrentPointY * Math.Sin(angle);
            dPoint.Y = CurrentPointX * Math.Sin(angle) + CurrentPointY * Math.Cos(angle);
            // Convert.ToInt32 turns the flag into 1 or 0, so the factor is -1 or 1, and the offset
            // lies inside it.
            dPoint.X = (TransStruct.ScaleI * dPoint.X + TransStruct.OffsetI) * (1 - 2 * Convert.ToInt32
                           (TransStruct.MirrorI));
            dPoint.Y = TransStruct.ScaleII * dPoint.Y + TransStruct.OffsetII;
            return dPoint;
        }

        /// <summary>
        /// Joins a closed polyline's last vertex back to its first, as an arc when the last
        /// vertex carries a bulge (same sweep and radius as the other vertices' arcs).
        /// </summary>
        private static void AddClosingSegment(List<double> xVertex, List<double> yVertex, List<double> bulgeVertex, List<double> radiusVertex, double dVertex_Bulge)
        {
            // The last vertex is read before the first is appended, since the closing chord runs
            // from it.
            var xLast = xVertex[xVertex.Count - 1];
            var yLast = yVertex[yVertex.Count - 1];
            xVertex.Add(xVertex[0]);
            yVertex.Add(yVertex[0]);
            // With no pending bulge closeAngle is 4·atan(0) = 0 and the radius stays 0, so the
            // closing segment is straight.
            double closeAngle = 4.0 * Math.Atan(dVertex_Bulge);
            double closeRadius = .0;
            if (dVertex_Bulge != .0)
            {
                closeRadius = Math.Sqrt(((xVertex[0] - xLast) * (xVertex[0] - xLast) + (yVertex[0] - yLast) * (yVertex[0] - yLast)) /
                                        (2 * (1 - Math.Cos(closeAngle))));
                if (Math.Abs(closeAngle) > Math.PI)
                    closeRadius = -closeRadius;
            }
            bulgeVertex.Add(closeAngle * 180 / Math.PI);
            radiusVertex.Add(closeRadius);
        }

        /// <summary>
        /// Reads one group-code line and returns it as an integer with spaces removed, so " 10"
        /// gives 10. An empty line, a non-integer, or the null returned at the end of the stream
        /// (its Length throws) gives -1, which ends the entity loops, as they continue only on
        /// codes above 0.
        /// </summary>
        private int ReadCode(StreamReader ReadFromFile)
        {
            int ReturnValue = -1;
            string s = ReadFromFile.ReadLine();
            try
            {
                if (s.Length > 0)
                {
                    ReturnValue = Convert.ToInt32(s.Replace(" ", ""));
                }
                else
                {
                    ReturnValue = -1;
                }
            }
            catch
            {
                ReturnValue = -1;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Brings an angle into [0, 360). C#'s % keeps the sign, so -370 % 360 = -10, which then
        /// becomes 350, and 720 becomes 0. NaN fails every comparison and is returned unchanged.
        /// </summary>
        private double RePeriod(double Angle)
        {
            // Runs at most once, because after % the value lies strictly between -360 and 360.
            while ((Angle >= 360) || (Angle <= -360))
            {
                Angle %= 360;
            }

            if (Angle < 0) Angle = 360 + Angle;
            return Angle;
        }

        /// <summary>
        /// Finds the centre of the circle of the given radius through both points. The centre lies
        /// sqrt(R² - c²/4) from the chord's midpoint along the chord's perpendicular. Radius enters
        /// squared, so its sign matters only in the fallback below.
        /// </summary>
        private DoublePoint CalccenterPoint(DoublePoint StartPoint, DoublePoint EndPoint, double Radius, double
            DeltaAngle)
        {
            DoublePoint center = new DoublePoint(0, 0);
            // Temp1 is the squared chord length c².
            double Temp1 = (EndPoint.X - StartPoint.X) * (EndPoint.X - StartPoint.X) +
                           (EndPoint.Y - StartPoint.Y) * (EndPoint.Y - StartPoint.Y);

            // Temp2 = c²(4R² - c²); its square root divided by 2c² scales the perpendicular of the
            // chord to reach the centre from the midpoint.
            double Temp2 = 4 * Temp1 * (Radius * Radius) - Temp1 * Temp1;
            // Radius shorter than half the chord means there is no such circle, so the centre is
            // placed Radius along the chord from the start point.
            if (Temp2 < 0)
            {
                // Example: start (0,0), end (4,0), radius 1 gives Temp1 = 16 and Temp2 = 64 - 256
                // < 0, so the centre is (1,0).
                center.X = StartPoint.X + ((EndPoint.X - StartPoint.X) * Radius / Math.Sqrt(Temp1));
                center.Y = StartPoint.Y + ((EndPoint.Y - StartPoint.Y) * Radius / Math.Sqrt(Temp1));
            }
            else
            {
                Temp2 = Math.Sqrt(Temp2);
                // Side of the chord: the first formula steps to the right of the start-to-end
                // direction, for counterclockwise sweeps over 180° and clockwise ones up to 180°,
                // and the second to the left. From (0,0) to (2,0) with radius √2 and sweep 90°,
                // Temp1 = 4 and sqrt(32 - 16) = 4, and the second formula gives ((8 - 0)/8, (0 +
                // 8)/8) = (1,1).
                if (((DeltaAngle > 0) && (Math.Abs(DeltaAngle) > 180)) || ((DeltaAngle < 0) && (Math.Abs(DeltaAngle) <= 180)))
                {
                    center.X = StartPoint.X + ((((EndPoint.X - StartPoint.X) * Temp1) + ((EndPoint.Y - StartPoint.Y) * Temp2)) / (2 * Temp1));
                    center.Y = StartPoint.Y + ((((EndPoint.Y - StartPoint.Y) * Temp1) - ((EndPoint.X - StartPoint.X) * Temp2)) / (2 * Temp1));
                }
                else
                {
                    center.X = StartPoint.X + ((((EndPoint.X - StartPoint.X) * Temp1) - ((EndPoint.Y - StartPoint.Y) * Temp2)) / (2 * Temp1));
                    center.Y = StartPoint.Y + ((((EndPoint.Y - StartPoint.Y) * Temp1) + ((EndPoint.X - StartPoint.X) * Temp2)) / (2 * Temp1));
                }
            }

            return center;
        }
    }
}
