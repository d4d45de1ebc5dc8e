using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Eldetec.MultiFactorAuthentication.Totp;
using Eldetec.MultiFactorAuthentication.Totp.Enum;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Sollavo.Mfa;

namespace DesktopHost
{
    /// <summary>
    /// Two-factor sign-in as the desktop program runs it: a TotpAuthenticator joined to the
    /// Sollavo.Mfa screens and secrets file. Options stand in for the user at the screens:
    /// --type CODE (the code typed, once per screen), --remember (ticks Remember Me), --press BUTTON (the button pressed, by its
    /// text), --shot FILE.png (a picture of the screen before pressing); --at UNIXTIME fixes the clock.
    /// </summary>
    public static class SollavoMfaCommands
    {
        /// <summary>MfaPair SECRETS.json USER APPLICATION [--press Continue|Cancel] [--shot FILE.png]</summary>
        public static int MfaPair(string[] args)
        {
            var (auth, repo, ui, opts) = Join(args);
            var user = new UserAtScreen(opts);
            Console.WriteLine(auth.PromptUserForPairing(opts.Args[1], opts.Args[2]));
            Console.WriteLine("paired: " + auth.IsTotpPaired(opts.Args[1]));
            return 0;
        }

        /// <summary>
        /// MfaPrompt SECRETS.json USER [--type CODE]... [--remember] [--press Verify|Cancel] [--shot FILE.png]:
        /// asks for a code, again after a refused one (three tries), counting refused codes.
        /// </summary>
        public static int MfaPrompt(string[] args)
        {
            var (auth, repo, ui, opts) = Join(args);
            var user = new UserAtScreen(opts);
            var result = AuthenticationResult.Failed;
            for (int attempt = 0; attempt < 3; attempt++)
            {
                result = auth.PromptUserForTotp(opts.Args[1]);
                Console.WriteLine(result);
                if (result != AuthenticationResult.Failed || !auth.IsTotpPaired(opts.Args[1]))
                    break;
                Console.WriteLine("invalid codes: " + ++Wrapper.InvalidTotpCodeCounter.InvalidCodeCounter);
            }
            Console.WriteLine("remember me: " + ui.RememberMe);
            return result == AuthenticationResult.Success ? 0 : 1;
        }

        /// <summary>MfaAuthenticate SECRETS.json USER CODE [--at UNIXTIME]: checks a code given on the command line.</summary>
        public static int MfaAuthenticate(string[] args)
        {
            var (auth, repo, ui, opts) = Join(args);
            bool ok = auth.AuthenticateUser(opts.Args[1], opts.Args[2]);
            Console.WriteLine(ok ? "authenticated" : "refused");
            return ok ? 0 : 1;
        }

        /// <summary>MfaUsers SECRETS.json: the users in the secrets file and whether each is paired.</summary>
        public static int MfaUsers(string[] args)
        {
            var (auth, repo, ui, opts) = Join(args);
            var users = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(opts.Args[0]));
            foreach (var id in users.Keys)
                Console.WriteLine(id + (auth.IsTotpPaired(id) ? " paired" : " not paired"));
            return 0;
        }

        /// <summary>MfaRemoveUser SECRETS.json USER</summary>
        public static int MfaRemoveUser(string[] args)
        {
            var (auth, repo, ui, opts) = Join(args);
            repo.RemoveUser(opts.Args[1]);
            return MfaUsers(new[] { opts.Args[0] });
        }

        private static (TotpAuthenticator, TotpReppository, TotpUiProvider, Options) Join(string[] args)
        {
            var opts = new Options(args);
            var repo = new TotpReppository();
            repo.Load(opts.Args[0]);
            var ui = new TotpUiProvider();
            TimeProvider clock = opts.At == null ? TimeProvider.System : new FixedClock(DateTimeOffset.FromUnixTimeSeconds(long.Parse(opts.At)));
            return (new TotpAuthenticator(ui, repo, clock, new ErrorStreamLogger()), repo, ui, opts);
        }

        private class Options
        {
            public readonly List<string> Args = new List<string>();
            public readonly Queue<string> Codes = new Queue<string>();
            public string Press, Shot, At;
            public bool Remember;

            public Options(string[] args)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--type": Codes.Enqueue(args[++i]); break;
                        case "--press": Press = args[++i]; break;
                        case "--shot": Shot = args[++i]; break;
                        case "--at": At = args[++i]; break;
                        case "--remember": Remember = true; break;
                        default: Args.Add(args[i]); break;
                    }
                }
            }
        }

        /// <summary>The user at the screen: on each screen that opens, types, takes its picture and presses a button.</summary>
        private class UserAtScreen
        {
            private readonly Options _opts;
            private readonly HashSet<Form> _seen = new HashSet<Form>();
            private int _shots;

            public UserAtScreen(Options opts)
            {
                _opts = opts;
                if (opts.Press == null && opts.Codes.Count == 0 && opts.Shot == null)
                    return;
                var timer = new Timer { Interval = 300 };
                timer.Tick += (s, e) => Act();
                timer.Start();
            }

            private void Act()
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !_seen.Contains(f));
                if (form == null)
                    return;
                _seen.Add(form);
                var controls = Screens.All(form).ToList();
                if (_opts.Codes.Count > 0)
                    controls.OfType<TextBox>().First(t => !t.ReadOnly).Text = _opts.Codes.Dequeue();
                foreach (var box in controls.OfType<CheckBox>())
                    box.Checked = _opts.Remember;
                Application.DoEvents();
                if (_opts.Shot != null)
                {
                    var file = _shots++ == 0 ? _opts.Shot : Path.ChangeExtension(_opts.Shot, null) + "-" + _shots + ".png";
                    Screens.Shot(form, file);
                    Console.WriteLine("screen " + form.Name + ": " + file);
                }
                var button = controls.OfType<Button>().FirstOrDefault(b => b.Text == _opts.Press);
                if (button != null)
                {
                    Console.WriteLine("pressed " + button.Text + (button.Enabled ? "" : " (disabled)"));
                    button.PerformClick();
                }
                if (form.Visible)
                    form.Close(); // nothing left to do there: the user closes the window
            }
        }

        private class FixedClock : TimeProvider
        {
            private readonly DateTimeOffset _now;
            public FixedClock(DateTimeOffset now) { _now = now; }
            public override DateTimeOffset GetUtcNow() => _now;
        }

        private class ErrorStreamLogger : ILogger
        {
            public IDisposable BeginScope<TState>(TState state) => null;
            public bool IsEnabled(LogLevel logLevel) => true;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
                Console.Error.WriteLine(logLevel + ": " + formatter(state, exception));
        }
    }
}
