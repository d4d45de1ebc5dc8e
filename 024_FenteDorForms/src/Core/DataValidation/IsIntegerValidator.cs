/*
 * Decides by runtime type: the eight integral type codes pass outright, strings must match an
 * optionally signed run of digits, and every other type fails. Every failure inserts one message.
 * The validator is also registered as "zipcode".
 */
using System;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation {
    [DataValidator("IsInteger"),
    DataValidator("zipcode")]
    internal class IsIntegerValidator : RegexValidator {
        public IsIntegerValidator()
            : base(@"^(\+|-)?\d+$") { }

        protected override bool DoValidation(object target, ValidationResult context) {
            object obj = target;
            bool bValidationSuccess = true;
            // A null target throws NullReferenceException here.
            Type targetType = obj.GetType();
            TypeCode typeCode = Type.GetTypeCode(targetType);
            switch (typeCode) {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    bValidationSuccess = true;
                    break;
                // Strings go through the regex, so "-42" and "+7" pass while "4.2", " 42" and ""
                // fail.
                case TypeCode.String:
                    bValidationSuccess = base.DoValidation(target, context);
                    break;
                // Double, Boolean and Char are not listed and also fail, through default.
                case TypeCode.Single:
                case TypeCode.Decimal:
                case TypeCode.DateTime:
                default:
                    bValidationSuccess = false;
                    break;
            }

            if (!bValidationSuccess) {
                context.InsertMessage(Resources.IsIntegerValidatorNotAnInteger, obj);
            }

            return bValidationSuccess;
        }
    }
}
