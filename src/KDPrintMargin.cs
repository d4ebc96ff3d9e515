/*
 * Exposes a FarPoint Spread print margin as six integer properties (left, top, right, bottom,
 * header, footer). Every getter and setter reads or writes the wrapped PrintMargin directly, so a
 * change made here is seen by any other holder of the same instance. The internal PrintMargin
 * property hands that instance back to Spread code.
 */
using FarPoint.Win;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDPrintMargin
    {
        private PrintMargin _printMargin;
        internal PrintMargin PrintMargin { get { return _printMargin; } }

        /// <summary>
        /// Adopts the given instance by reference instead of copying it, so edits through this
        /// wrapper change the caller's PrintMargin too.
        /// </summary>
        internal KDPrintMargin(PrintMargin printMargin)
        { _printMargin = printMargin; }

        public KDPrintMargin()
        {
            _printMargin = new PrintMargin();
        }
        /// <summary>
        /// Arguments go to the Spread constructor in the same order: left, top, right, bottom,
        /// header, footer.
        /// </summary>
        public KDPrintMargin(int left, int top, int right, int bottom, int header, int footer)
        {
            _printMargin = new PrintMargin(left, top, right, bottom, header, footer);
        }

        public int Bottom
        {
            get
            {
                return _printMargin.Bottom;
            }
            set
            {
                _printMargin.Bottom = value;
            }
        }
        public int Footer
        {
            get
            {
                return _printMargin.Footer;
            }
            set
            {
                _printMargin.Footer = value;
            }
        }
        public int Header
        {
            get
            {
                return _printMargin.Header;
            }
            set
            {
                _printMargin.Header = value;
            }
        }
        public int Left
        {
            get
            {
                return _printMargin.Left;
            }
            set
            {
                _printMargin.Left = value;
            }
        }
        public int Right
        {
            get
            {
                return _printMargin.Right;
            }
            set
            {
                _printMargin.Right = value;
            }
        }
        public int Top
        {
            get
            {
                return _printMargin.Top;
            }
            set
            {
                _printMargin.Top = value;
            }
        }
        /// <summary>
        /// The text comes entirely from the wrapped PrintMargin.
        /// </summary>
        public override string ToString()
        {
            return _printMargin.ToString();
        }
    }
}
