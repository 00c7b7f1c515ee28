/*
 * Login and sign-up bodies built on User. UserLogin hides User.password with its own field, and
 * its constructor writes that new field. So when the object is read as a User, the base password
 * stays null.
 */
using System;

namespace RenmeRen.bean
{ 
    public class User
    {
        public int uid;
        public string tel;
        public string name;
        public string token;
        public string password;
    }

    public class UserLogin : User
    {
        public new String password;

        public UserLogin(String phone, String password)
        {
            this.tel = phone;
            this.password = password;
        }
    }

    public class UserSignUp : UserLogin
    {
        public String smsCode;

        public UserSignUp(String phone, String password, String smsCode) : base(phone, password)
        {
            this.smsCode = smsCode;
        }
    }
}
