/*
 * Defines a mutable three-coordinate point, and the state object behind a point-picking button
 * that exposes the point whole and per axis. Edits through Value, ValueX, ValueY or ValueZ set
 * IsModified, then notify Value plus the affected axis names, chosen by a bit mask. Data replaces
 * the point and notifies all axes without marking it modified. Validation is reported through
 * IDataErrorInfo under the IsVisible name, and IsInvalid notifies IsVisible so that a binding on
 * it re-reads the value and its error.
 */
using System.ComponentModel;

namespace WpfGuiHelpers
{
    public class Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X
        {
            get;
            set;
        }

        public double Y
        {
            get;
            set;
        }
        public double Z
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Coordinates are joined with semicolons, so (1, 2.5, 0) gives 1;2.5;0, with numbers
            // formatted in the current culture.
            return string.Format("{0};{1};{2}", X, Y, Z);
        }

        public override bool Equals(object obj)
        {
            // A Vector3D also passes this check, so it compares equal to a Point3D with the same
            // coordinates.
            if (!(obj is Point3D point3D))
            {
                return false;
            }

            return X.Equals(point3D.X)
                && Y.Equals(point3D.Y)
                && Z.Equals(point3D.Z);
        }

        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals even when coordinates change after the
            // point is stored in a hashed collection; every point shares this one hash.
            return 0;
        }
    }

    public class PointButtonProperties : ControlProperties, IDataErrorInfo
    {
        public PointButtonProperties(Point3D value)
        {
            _value = value;
        }

        /// <summary>
        /// This copies the other instance's fields directly, raising no notification. The Point3D
        /// reference is shared, so later per-axis edits on either instance affect both.
        /// </summary>
        public void Set(PointButtonProperties pbp)
        {
            _value      = pbp._value;
            IsModified  = pbp.IsModified;
            _isVisible  = pbp._isVisible;
            _isInvalid  = pbp._isInvalid;
        }

        public Point3D Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                IsModified = true;
                // Mask 7 is 1 | 2 | 4, so ValueX, ValueY and ValueZ are all notified along with
                // Value.
                NotifyValuePropertyChanged(7);
            }
        }
        public double ValueX
        {
            get
            {
                return _value.X;
            }
            set
            {
                // This mutates the point in place, so any other holder of the same Point3D sees
                // the change.
                _value.X = value;
                IsModified = true;
                NotifyValuePropertyChanged(1);
            }
        }
        public double ValueY
        {
            get
            {
                return _value.Y;
            }
            set
            {
                _value.Y = value;
                IsModified = true;
                NotifyValuePropertyChanged(2);
            }
        }
        public double ValueZ
        {
            get
            {
                return _value.Z;
            }
            set
            {
                _value.Z = value;
                IsModified = true;
                NotifyValuePropertyChanged(4);
            }
        }

        public Point3D Data
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                NotifyValuePropertyChanged(7);
            }
        }

        public bool IsModified
        {
            get; set;
        }

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                NotifyPropertyChanged(IsVisiblePropertyName);
            }
        }

        public bool IsInvalid
        {
            get
            {
                return _isInvalid;
            }
            set
            {
                _isInvalid = value;
                NotifyPropertyChanged(IsVisiblePropertyName);
                NotifyPropertyChanged(IsInvalidPropertyName);
            }
        }

        /// <summary>
        /// Bit 0 selects ValueX, bit 1 ValueY and bit 2 ValueZ; for example, 2 notifies Value and
        /// ValueY only.
        /// </summary>
        private void NotifyValuePropertyChanged(int xyz)
        {
            NotifyPropertyChanged(ValuePropertyName);
            if ((xyz & 1) != 0)
                NotifyPropertyChanged("ValueX");
            if ((xyz & (1 << 1)) != 0)
                NotifyPropertyChanged("ValueY");
            if ((xyz & (1 << 2)) != 0)
                NotifyPropertyChanged("ValueZ");
        }

        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get
            {
                // The error is keyed to the IsVisible name and is returned only while IsInvalid is
                // true; every other name, and the Error property, report no error.
                if (columnName == IsVisiblePropertyName && _isInvalid)
                {
                    return "Invalid value";
                }
                return null;
            }
        }

        private Point3D _value;
        private bool _isInvalid;
        private bool _isVisible = true;
    }
}
