/*
 * Base for data validators. Validate(target) creates a ValidationResult holding the target and
 * runs the internal Validate. That method initializes once, treats null and empty strings as
 * valid, preprocesses the target, then runs the child validators and the subclass's DoValidation
 * against the same result. Subclasses add children in DoInitialization and override DoValidation,
 * PreProcessTarget or ProcessChildValidators.
 */
using System;
using System.Collections.ObjectModel;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Core.DataValidation
{
    public abstract class Validator
    {
        /// <summary>
        /// Set after DoInitialization runs, so children are added once per instance, on the first
        /// Validate call rather than in the constructor.
        /// </summary>
        private bool _initialized;
        private Collection<ValidatorParameter> _paramList = new Collection<ValidatorParameter>();
        private Collection<Validator> _children = new Collection<Validator>();

        protected Validator()
        {
        }

        protected Collection<ValidatorParameter> Parameters
        {
            get { return _paramList; }
        }

        protected Collection<Validator> Children
        {
            get { return _children; }
        }

        protected virtual bool DoValidation(object target, ValidationResult result)
        {
			return true;
        }

        protected virtual void DoInitialization()
        {
// do nothing in base
        }

        protected virtual object PreProcessTarget(object target)
        {
            return target;
        }

        private void Initialize()
        {
            if (!_initialized)
            {
                DoInitialization();    
                _initialized = true;
            }
        }

        protected void AddChild(Validator validator)
        {
            Children.Add(validator);
        }

        /// <summary>
        /// Names are compared case-insensitively, so "Min" and "min" clash and throw
        /// ArgumentException.
        /// </summary>
        protected internal void AddParameter(ValidatorParameter parameter)
        {
            foreach(ValidatorParameter param in Parameters)
            {
                if (String.Compare(param.Name, parameter.Name, StringComparison.OrdinalIgnoreCase) == 0)
                    throw new ArgumentException(Resources.ValidatorDupParameterNames, parameter.Name);
            }
            Parameters.Add(parameter);
        }

        public ValidationResult Validate(object target)
        {
            ValidationResult result = new ValidationResult();
            result.Value = target;
            Validate(target, result);
            return result;
        }

        protected virtual bool ProcessChildValidators(ValidationResult resultContext, object processedTarget)
        {
            bool valid = true;
            // &= does not short-circuit, so every child runs and adds messages to the shared
            // result. Each child also writes its own outcome to resultContext.IsValid, so
            // afterwards that flag holds the last child's outcome.
            foreach (Validator childValidator in _children)
            {
                valid &= childValidator.Validate(processedTarget, resultContext);
            }

            return valid;
        }

        internal bool Validate(object target, ValidationResult resultContext)
        {
            bool valid = true;
            try
            {
                Initialize();

                // These early returns leave the try before resultContext.IsValid is assigned, so
                // the result keeps whatever IsValid it had before.
                if (target == null)
                    return true;

                if (target is String && String.IsNullOrEmpty((string)target))
                    return true;

                object processedTarget = PreProcessTarget(target);

                valid = ProcessChildValidators(resultContext, processedTarget);

                // DoValidation runs even when a child failed, and the two outcomes are ANDed.
                valid &= DoValidation(processedTarget, resultContext);
            }
            catch(ArgumentNullException ex)
            {
                // Only these four exception types become messages with valid set to false; any
                // other exception propagates to the caller.
                resultContext.InsertMessage(ex.Message);
                valid = false;
            }
            catch (FormatException ex)
            {
                resultContext.InsertMessage(ex.Message);
                valid = false;
            }
            catch (OverflowException ex)
            {
                resultContext.InsertMessage(ex.Message);
                valid = false;
            }
            catch (InvalidCastException ex)
            {
                resultContext.InsertMessage(ex.Message);
                valid = false;
            }
            resultContext.IsValid = valid;

            return valid;
        }

        public static Validator GetValidator(string name)
        {
            return ValidatorFactory.GetValidator(name);
        }

        public static Validator GetValidator(string name, ValidatorParameter[] parameters)
        {
            return ValidatorFactory.GetValidator(name, parameters);
        }
    }
}
