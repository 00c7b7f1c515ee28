/*
 * The phone box is filled from the remembered accounts, and choosing one fills the password. On
 * login the configured server address is applied first, then LoginAsync runs, and the returned
 * token and uid go into the HTTP library's static fields before the user and the groups are
 * loaded. The account is remembered and MainWindow opened only once the groups have loaded.
 */
using HandyControl.Controls;
using Remote_config_wpf.Model;
using RenmeRen;
using RenmeRen.bean;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZdfFlatUI;

namespace Remote_config_wpf
{
    /// <summary>
    /// The program's start (App.xaml StartupUri): signs in, loads the user's groups and opens MainWindow.
    /// </summary>
    public partial class login : GlowWindow
    {
        public login()
        {
            InitializeComponent();
            var accounts = UserSession.Accounts;
            if (accounts != null)
            {
                // Only the phones are listed; a password is looked up when its phone is chosen.
                CmbPhone.ItemsSource = accounts.Select(a => a.Phone).ToList();
            }
        }

        /// <summary>
        /// Choosing a remembered phone fills its password.
        /// </summary>
        private void CmbPhone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When Accounts is null, or no phone matches exactly, nothing is filled.
            var account = UserSession.Accounts?.Find(a => a.Phone == CmbPhone.SelectedItem as string);
            if (account != null)
            {
                TbPassword.Password = account.Password;
                // Checking Remember means the next login rewrites this account at the top of the
                // list.
                CbRemember.IsChecked = true;
            }
        }

        private async void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The phone is trimmed; the password is used exactly as typed.
            string phone = CmbPhone.Text.Trim();
            string password = TbPassword.Password;
            if (phone == "" || password == "")
            {
                ZMessageBox.Show("请输入手机号和密码！！", "错误提示", EnumPromptType.Error);
                return;
            }
            // An empty ServerUrl keeps the library's own server address.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.ServerUrl))
            {
                PelvodorIotHttpURL.SerUrl = Properties.Settings.Default.ServerUrl;
            }
            // Disabled for the duration of the calls; each failure path enables it again, and
            // success closes the window.
            BtnLogin.IsEnabled = false;
            ApiResponse<User> res = await AccountApi.LoginAsync(new UserLogin(phone, password));
            if (!res.isSuccessful() || res.data == null)
            {
                ZMessageBox.Show(res.message, "错误提示", EnumPromptType.Error);
                BtnLogin.IsEnabled = true;
                return;
            }
            // Later calls are signed with the issued token and the user's id.
            PelvodorIotHttpURL.PELVODOR_TOKEN = res.data.token;
            PelvodorIotHttpURL.UID = res.data.uid;
            UserSession.SaveUserSession = CbRemember.IsChecked == true;
            UserSession.User = res.data;
            // Groups are loaded by uid, so this call must follow the login. If it fails, the token
            // and UserSession.User stay set, but the user remains on this window.
            ApiResponse<List<Group>> groups = await UserDataApi.LoadData(res.data.uid);
            if (!groups.isSuccessful())
            {
                ZMessageBox.Show(groups.message, "错误提示", EnumPromptType.Error);
                BtnLogin.IsEnabled = true;
                return;
            }
            UserSession.Groups = groups.data;
            if (CbRemember.IsChecked == true)
            {
                // Works on a copy and assigns the whole list back. Removing the phone and then
                // inserting it at index 0 keeps one entry per phone, newest first. Unchecking
                // Remember does not remove an existing entry.
                var accounts = new List<AppCount>(UserSession.Accounts ?? new List<AppCount>());
                accounts.RemoveAll(a => a.Phone == phone);
                accounts.Insert(0, new AppCount { Phone = phone, Password = password });
                UserSession.Accounts = accounts;
            }
            // MainWindow is shown before this window closes.
            new MainWindow().Show();
            Close();
        }
    }
}
