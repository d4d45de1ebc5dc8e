/*
 * Accepts any of the eleven numeric type codes outright, and accepts strings of optionally signed
 * digits with an optional dot-separated fraction. Every other type fails, with one message.
 */
using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsNumber")]
    internal class IsNumberValidator : RegexValidator {
        public IsNumberValidator()
            : base(@"^[-+]?\d+(\.\d+)?$") { }

        protected override bool DoValidation(object target, ValidationResult context) {
            bool bValidationSuccess = true;
            Type targetType = target.GetType();
            TypeCode typeCode = Type.GetTypeCode(targetType);
            // Unlike IsIntegerValidator, Single, Double and Decimal pass here.
            switch (typeCode) {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    bValidationSuccess = true;
                    break;
                // The pattern fixes '.' as the separator, so "3.14" and "-7" pass while "3.",
                // ".5", "1e3" and "3,14" fail.
                case TypeCode.String:
                    bValidationSuccess = base.DoValidation(target, context);
                    break;
                // Boolean, Char and a null target do not reach a pass. Null throws
                // NullReferenceException at GetType.
                case TypeCode.DateTime:
                default:
                    bValidationSuccess = false;
                    break;
            }

            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsNumberValidatorNotANumber, target);
            }

            return bValidationSuccess;
        }
    }
}
