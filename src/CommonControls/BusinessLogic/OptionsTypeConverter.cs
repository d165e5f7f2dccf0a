/*
 * A type converter that limits a property to a fixed list of option strings: the list given at
 * construction is offered as the only standard values, and converting from text accepts just the
 * strings found in that list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic
{
    /// <summary>
    /// Offers a fixed list of option names
    /// </summary>
    public class OptionsTypeConverter : TypeConverter
    {
        private readonly string[] m_Options;

        public OptionsTypeConverter(string[] options)
        {
            m_Options = options;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive, so text outside the standard values is not offered as valid input.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_Options);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string option = value as string;
            // The match is exact and case-sensitive: with options {"A","B"}, "b" throws an
            // ArgumentException whose message is "b". Non-string values fall through to the base
            // converter.
            if (option != null && Array.IndexOf(m_Options, option) < 0)
            {
                throw new ArgumentException(option);
            }

            return option ?? base.ConvertFrom(context, culture, value);
        }
    }
}
