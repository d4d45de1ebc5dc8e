using System;

namespace Sollavo.Core {
  /// <summary>
  /// Provides convenience methods for constructing <see cref="Result{T}"/> objects.
  /// </summary>
  /// <example>
  /// A function may use the Result type to provide an explicit description of an unsuccessful
  /// execution. Once such example might be:
  /// 
  /// <code language="cs">
  /// public Result{TValue} Divide(int numerator, int denominator)
  /// {
  ///   if (denominator == 0)
  ///     return Result.Failure("Invalid operation.  Attempt to divide by 0.");
  ///   return Result.Success(numerator/denominator);
  /// }
  /// </code>
  /// </example>
  public static class Result {
    /// <summary>
    /// Creates a successfully executed result, whose success value is the given value.
    /// </summary>
    /// <typeparam name="T">The type of the result value.</typeparam>
    /// <param name="value">The value of the result.</param>
    /// <returns>A <see cref="Result{T}.Success"/> containing the given value.</returns>
    /// <seealso cref="Result{T}.Success"/>
    public static Result<T>.Success Success<T>(T value) {
      // Returns the concrete Success type, so its implicit conversion to T is available to
      // callers.
      return new Result<T>.Success(value);
    }

    /// <summary>
    /// Creates a failed execution with the given failure reason.
    /// </summary>
    /// <typeparam name="T">The type of values the operation would have returned
    /// had it succeeded.</typeparam>
    /// <param name="reason">The explanation of the unsuccessful execution.</param>
    /// <returns>A <see cref="Result{T}.Failure">failure result</see>, containing the
    /// failure, and the type of the value that could not be constructed.</returns>
    /// <seealso cref="Failure{T}(Exception)"/>
    public static Result<T>.Failure Failure<T>(string reason) {
      return new Result<T>.Failure(reason);
    }

    /// <summary>
    /// Creates a failed execution caused by the given exception.
    /// </summary>
    /// <typeparam name="T">The type of values the operation would have returned
    /// had it succeeded.</typeparam>
    /// <param name="exception">The cause of the unsuccessful execution.</param>
    /// <returns>A <see cref="Result{T}.Failure">failure result</see>, containing the
    /// exception, and the type of the value that could not be constructed.</returns>
    /// <seealso cref="Failure{T}(String)"/>
    public static Result<T>.Failure Failure<T>(Exception exception) {
      return new Result<T>.Failure(exception);
    }

    /// <summary>
    /// Creates an operation that succeeded, with a <see cref="Result{T}.PartialSuccess">
    /// warning</see> message attached.
    /// </summary>
    /// <typeparam name="T">The type of the results of the operation.</typeparam>
    /// <param name="value">The value that was created.</param>
    /// <param name="message">The warning/partial failure.</param>
    /// <returns>A <see cref="Result{T}.PartialSuccess">partial success</see>, containing
    /// a done result and a warning.</returns>
    public static Result<T>.PartialSuccess PartialSuccess<T>(T value, string message) {
      return new Result<T>.PartialSuccess(value, message);
    }

    /// <summary>
    /// Creates an operation that succeeded, with a <see cref="Result{T}.PartialSuccess">
    /// warning</see> (captured by an exception) attached.
    /// </summary>
    /// <typeparam name="T">The type of the result of the operation.</typeparam>
    /// <param name="value">The value that was created.</param>
    /// <param name="exception">The warning/partial failure.</param>
    /// <returns>A <see cref="Result{T}.PartialSuccess">partial success</see>, containing
    /// a done result and a warning.</returns>
    public static Result<T>.PartialSuccess PartialSuccess<T>(T value, Exception exception) {
      return new Result<T>.PartialSuccess(value, exception);
    }

    /// <summary>
    /// Computes a result based upon the given method.  If the method doesn't throw an
    /// exception, the method result is wrapped in a <see cref="Result{T}.Success"/>.
    /// </summary>
    /// <typeparam name="T">The type of the result of the method.</typeparam>
    /// <param name="function">The method to encapsulate.</param>
    /// <returns>The result of the method.</returns>
    public static Result<T> Try<T>(this Func<T> function) {
      try {
        // A null function throws NullReferenceException inside the try, so it becomes a Failure
        // instead of escaping.
        return Success(function());
      }
      catch(Exception exception) {
        return Failure<T>(exception);
      }
    }
  }

  /// <summary>
  /// A result of an attempted operation, whose result is to be of type <typeparamref name="T"/>.
  /// This type is used to explicitly indicate the success or failure of an operation which
  /// would typically return a value, if successful.  This is a type often called an
  /// <a href="http://en.wikipedia.org/wiki/Option_type">Option Type</a>.
  /// </summary>
  /// <typeparam name="T">The type of result expected to be resolved by this result.</typeparam>
  /// <example>
  /// A function may use the Result type to provide an explicit description of an unsuccessful
  /// execution. Once such example might be:
  /// 
  /// <code language="cs">
  /// public Result{TValue} Divide(int numerator, int denominator)
  /// {
  ///   if (denominator == 0)
  ///     return Result.Failure(new DivideByZeroException());
  ///   return Result.Success(numerator/denominator);
  /// }
  /// </code>
  /// Then using the result of the <c>Divide</c> function could be accomplished nicely by
  /// the use of the <c>Match</c> member:
  /// <code language="cs">
  /// var f = Divide(42, 0);
  /// f.Match( success => Console.WriteLine("Answer = {0}", success),
  ///          failure => Console.WriteLine("Error due to {0}.", failure.Exception));
  /// </code>
  /// </example>
  public abstract class Result<T> {
    /// <summary>
    /// The private constructor allows only the nested Failure, Success and PartialSuccess classes
    /// to derive, so these are the only cases Match and the operators must handle.
    /// </summary>
    private Result() {}

    /// <summary>
    /// Invokes one of the two methods supplied by the calling function with either
    /// the exception which prevented the operation from succeeding, or with the
    /// value the function should have returned had it managed to succeed.
    /// </summary>
    /// <param name="onSuccess">The method to call if the operation managed to succeed. This
    /// method takes the result of the operation as an argument.</param>
    /// <param name="onFailure">The method to call if the operation failed.  This function
    /// takes the <see cref="Exception">exception</see> raised while attempting to compute
    /// the value of type <typeparamref name="T"/> as an argument.</param>
    public abstract void Match(Action<T> onSuccess, Action<Exception> onFailure);

    /// <summary>
    /// Resolves the values of this result by calling a method to compute the 
    /// <typeparamref name="TR">resulting type</typeparamref> of the match.
    /// </summary>
    /// <typeparam name="TR">The type of value to be returned by the matching operation.</typeparam>
    /// <param name="onSuccess">A function to resolve the <typeparamref name="TR"/> when the
    /// success operation succeeded.</param>
    /// <param name="onFailure">A function to resolve the <typeparamref name="TR"/> when the
    /// success operation failed.</param>
    /// <returns>The value of type <typeparamref name="TR"/> computed by invoking either
    /// the given match operation or the given failure operation.</returns>
    public abstract TR Match<TR>(Func<T, TR> onSuccess, Func<Exception, TR> onFailure);

    /// <summary>
    /// Value throws on a Failure and returns the value on both success kinds.
    /// </summary>
    public abstract T Value { get; }
    public abstract String Reason { get; }
    /// <summary>
    /// Null on Success; set on Failure and PartialSuccess.
    /// </summary>
    public abstract Exception Exception { get; protected set; }

    #region Conversions
    /// <summary>
    /// Allows the value of a successful result to be accessed via explicit cast syntax.
    /// </summary>
    /// <param name="result">The result to unsafely unwrap.</param>
    /// <returns>The value of the result.</returns>
    public static explicit operator T(Result<T> result) {
      // For a Failure this throws the stored exception, as Value does.
      return result.Value;
    }

    /// <summary>
    /// Determines if the value of this result was computed successfully
    /// </summary>
    /// <param name="result"></param>
    /// <returns><c>true</c> if this result is a <see cref="Success"/>, otherwise <c>false</c>.</returns>
    public static explicit operator Boolean(Result<T> result) {
      // True only for Success. A PartialSuccess converts to false even though it holds a value.
      return result as Success != null;
    }

    public static Boolean operator !(Result<T> result) {
      // True for both Failure and PartialSuccess.
      return !(Boolean) result;
    }

    /// <summary>
    /// Only a Failure is false and only a Success is true. A PartialSuccess is neither, so "if
    /// (result)" sends it to the else branch.
    /// </summary>
    public static Boolean operator false(Result<T> result) {
      return result as Failure != null;
    }

    public static Boolean operator true(Result<T> result) {
      return result as Success != null;
    }
    #endregion

    /// <summary>
    /// Determines if the value of this result was computed successfully
    /// </summary>
    public Boolean IsSuccess { get { return this is Success; } }

    /// <summary>
    /// A failure with context. Result failures are typically generated since the operation could not be completed
    /// without violating the contract/constraints of the operation.
    /// </summary>
    public sealed class Failure : Result<T> {
      /// <summary>
      /// Constructs a new failed result, where the value could not be computed
      /// due to the provided reason.
      /// </summary>
      /// <param name="reason">The reason the value could not be computed.</param>
      public Failure(String reason) {
        // The reason becomes the message of a plain Exception, so Reason and ToString return it.
        Exception = new Exception(reason);
      }

      /// <summary>
      /// Constructs a new failed result, where the value could not be computed
      /// due to the provided <see cref="Exception"/>.
      /// </summary>
      /// <param name="exception">The exception which prevented <typeparamref name="T"/>
      /// from being computed.</param>
      public Failure(Exception exception) {
        // With a null exception, Reason throws NullReferenceException, and so does Value, since
        // "throw null" does.
        Exception = exception;
      }

      #region Conversions
      public static implicit operator Exception(Failure failure) {
        return failure.Exception;
      }
      #endregion

      public override Exception Exception { get; protected set; }

      /// <summary>
      /// Gets a string representing the reason behind the failure.
      /// This is typically the <see cref="System.Exception.Message"/> property
      /// for the underlying <see cref="Exception"/>.
      /// </summary>
      public override String Reason {
        get { return Exception.Message; }
      }

      public override T Value {
        // Throws the same stored exception object on every read. On .NET Framework each throw
        // replaces its stack trace with this location.
        get { throw Exception; }
      }

      public override String ToString() {
        return Reason;
      }

      public override TR Match<TR>(Func<T, TR> onSuccess, Func<Exception, TR> onFailure) {
        // Only onFailure is called; onSuccess is never invoked.
        return onFailure(Exception);
      }

      public override void Match(Action<T> onSuccess, Action<Exception> onFailure) {
        onFailure(Exception);
      }
    }

    /// <summary>
    /// Represents the successful result of an operation.  A <see cref="Success"/> contains
    /// two pieces of public information:  success and the type of the result.  Success always
    /// returns true.
    /// </summary>
    public sealed class Success : Result<T> {
      /// <summary>
      /// Constructs a new successfully executed result.
      /// </summary>
      /// <param name="value">The value to assing as the value of this result.</param>
      /// <seealso cref="Result.Success{T}"/>
      public Success(T value) {
        _value = value;
      }

      #region Conversions
      public static implicit operator T(Success success) {
        return success.Value;
      }

      /// <summary>
      /// Lets a plain T be used where a Success is expected, for example Result&lt;int&gt;.Success
      /// s = 42.
      /// </summary>
      public static implicit operator Success(T value) {
        return new Success(value);
      }
      #endregion

      public override Exception Exception {
        // The setter discards its value, so a Success never carries an exception.
        get { return null; }
        protected set {}
      }

      public override String Reason {
        get { return "Success"; }
      }

      private readonly T _value;

      public override T Value { get { return _value; } }

      public override TR Match<TR>(Func<T, TR> onSuccess, Func<Exception, TR> onFailure) {
        return onSuccess(Value);
      }

      public override void Match(Action<T> onSuccess, Action<Exception> onFailure) {
        onSuccess(Value);
      }
    }

    /// <summary>
    /// Represents a partial success
    /// </summary>
    public sealed class PartialSuccess : Result<T> {
      private readonly T _value;

      public override Exception Exception { get; protected set; }

      public override String Reason {
        get { return Exception.Message; }
      }

      public override T Value { get { return _value; } }

      /// <summary>
      /// The warning text is wrapped in a plain Exception, so Reason returns it.
      /// </summary>
      public PartialSuccess(T value, string reason) {
        _value = value;
        Exception = new Exception(reason);
      }

      public PartialSuccess(T value, Exception exception) {
        _value = value;
        Exception = exception;
      }

      #region Conversionsk
      public static implicit operator Exception(PartialSuccess partialSuccess) {
        return partialSuccess.Exception;
      }

      public override String ToString() {
        return Reason;
      }

      /// <summary>
      /// Unlike Failure, this yields the value without throwing.
      /// </summary>
      public static implicit operator T(PartialSuccess partialSuccess) {
        return partialSuccess.Value;
      }
      #endregion

      /// <summary>
      /// Only onSuccess is called, so the warning is not passed to the caller here.
      /// </summary>
      public override R Match<R>(Func<T, R> onSuccess, Func<Exception, R> onFailure) {
        return onSuccess(Value);
      }

      public override void Match(Action<T> onSuccess, Action<Exception> onFailure) {
        onSuccess(Value);
        // Both callbacks run, success first. If onSuccess throws, onFailure never runs.
        onFailure(Exception);
      }
    }
  }
}
