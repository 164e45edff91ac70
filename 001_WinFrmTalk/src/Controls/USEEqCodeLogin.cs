/*
 * Runs QR-code login: on Load it fetches a code key, puts the key and a fresh salt into a login
 * URL drawn as a QR image, and starts a polling loop. OnTickLoop asks the server whether the code
 * was scanned, and once it returns login info, AutoLogin exchanges that info for a UserInfo passed
 * to SuccessAction. The loop and the HTTP callbacks share the requesting flag and codeKey. Either
 * navigation label stops the loop, signals the login form and disposes the control.
 */
namespace WinFrmTalk.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Web;
	using System.Windows.Forms;
	using ThoughtWorks.QRCode.Codec;
	using WinFrmTalk.Helper;
	using Newtonsoft.Json;
	using Encryptx;
	public partial class USEEqCodeLogin : UserControl
	{
		public Action<UserInfo> SuccessAction { get; internal set; }

		private LoopCheckThread loopCheck;
		/// <summary>
		/// Set while a check or auto-login request is in flight so that later ticks do not stack
		/// requests; the response handlers and OpenTimerTirk clear it.
		/// </summary>
		private bool requesting = false;
		private string codeKey;
		/// <summary>
		/// Base64 salt sent in the QR URL; AutoLogin uses its decoded bytes as the key for
		/// decrypting info.userKey.
		/// </summary>
		private string eqCodeSalt;
		public USEEqCodeLogin()
		{
			InitializeComponent();
			this.Load += USEEqCodeLogin_Load;
		}

		private void USEEqCodeLogin_Load(object sender, EventArgs e)
		{
			RequestCodeKey();
		}

		private void RequestCodeKey()
		{
			HttpUtils.Instance.Get()
					.Url(Applicate.URLDATA.data.apiUrl + "getQRCodeKey")
					.Build(true).Execute((sccess, data) =>
					{
						if (sccess)
						{
							codeKey = UIUtils.DecodeString(data, "data");
							eqCodeSalt = SkSSLUtils.CreateEQCodeSalt();
							// The salt is URL-encoded because Base64 text can contain '+', '/' and
							// '=', which the query string would otherwise alter.
							string content = string.Format("{2}?action=pcLogin&qrCodeKey={0}&salt={1}&hash={3}", codeKey, HttpUtility.UrlEncode(eqCodeSalt, System.Text.Encoding.UTF8), Applicate.URLDATA.data.website, Applicate.ApiHash());
							PicImage.Image = CreateBitmapCode(content);
						}
						else
						{
							Console.WriteLine("获取code失败");
						}
					});
			// Polling starts at once, before the key arrives; OnTickLoop skips ticks until codeKey
			// is set.
			OpenTimerTirk();
		}
		private void OnTickLoop()
		{
			// A tick is skipped while an earlier check is still pending or no key is set yet.
			if (requesting || UIUtils.IsNull(codeKey))
			{
				return;
			}
			requesting = true;
			HttpUtils.Instance.Get()
					.Url(Applicate.URLDATA.data.apiUrl + "qrCodeLoginCheck")
					.AddParams("qrCodeKey", codeKey)
					.NoErrorTip().Build(true).AddErrorListener((code, msg) =>
					{
						if (code == 1040307)
						{//未扫描
						 //没有人访问
							requesting = false;
						}
						else if (code == 1040308)
						{//已经访问了 等待确认
							label1.Text = "手机端已扫码等待确认";
							requesting = false;
						}
						else if (1040301 == code || 1040310 == code)
						{
							pictureBox1.Visible = true;
							label1.Text = "二维码已失效,点击图片刷新";
							StopTimerTirk();
						}
						else
						{//错误
							StopTimerTirk();
						}
						Console.WriteLine(msg);
					}).ExecuteJson<AutoLoginInfo>((sccess, data) =>
					{
						StopTimerTirk();
						label1.Text = "登录中请稍后…";
						AutoLogin(data);
					});
		}

		private void AutoLogin(AutoLoginInfo info)
		{
			Dictionary<string, string> entry = new Dictionary<string, string>();
			entry.Add("latitude", Convert.ToString(LocationHelper.Instance.Latitude));
			entry.Add("longitude", Convert.ToString(LocationHelper.Instance.Longitude));
			entry.Add("serial", UIUtils.Getpcid());
			byte[] keybyte = Convert.FromBase64String(info.loginKey);
			string salt = TimeUtils.CurrentTimeMillis().ToString();
			// The MAC covers the API key, userId, loginToken, the joined location and serial
			// values, and the salt, keyed with the decoded loginKey. It is added to entry only
			// afterwards, so it never covers itself.
			string data = Encryptx.MAC.EncodeBase64(AppDataConst.API_KEY + info.userId + info.loginToken + Parameter.JoinValues(entry) + salt, keybyte);
			entry.Add("mac", data);
			// The whole entry, MAC included, is AES-encrypted with the same loginKey bytes, which
			// also decrypt the response.
			string content = AES.EncryptBase64(JsonConvert.SerializeObject(entry), keybyte);
			HttpUtils.Instance.Get()
					.Url(Applicate.URLDATA.data.apiUrl + "user/login/auto/v1")
					.AddParams("salt", salt)
					.AddParams("loginToken", info.loginToken)
					.AddParams("data", content)
					.NoErrorTip().Build(true).AddErrorListener((code, msg) =>
					{
						Console.WriteLine(msg);
						requesting = false;
					})
					.Execute((sccess, resultdata) =>
					{
						requesting = false;
						if (sccess)
						{
							string resultContent = AES.NewString(AES.DecryptBase64(UIUtils.DecodeString(resultdata, "data"), keybyte));
							if (!UIUtils.IsNull(resultContent))
							{
								UserInfo model = JsonConvert.DeserializeObject<UserInfo>(resultContent);
								if (model.authKey == null)
								{
									if (!UIUtils.IsNull(info.userKey) && !UIUtils.IsNull(eqCodeSalt))
									{
										string source = AES.NewString(AES.DecryptBase64(info.userKey, Convert.FromBase64String(eqCodeSalt)));
										// The decrypted text holds two comma-separated keys: for
										// "A,B", dhKey becomes A and rsaKey becomes B. Any further
										// parts are ignored, and text of 10 characters or fewer is
										// skipped.
										if (!UIUtils.IsNull(source) && source.Length > 10)
										{
											string[] split = source.Split(',');
											if (split.Length > 1)
											{
												model.dhKey = split[0];
												model.rsaKey = split[1];
											}
										}
									}

									if (this.SuccessAction != null)
									{
										this.SuccessAction(model);
									}
									// Reuses the account handler to stop polling, notify the login
									// form, and remove and dispose this control; its arguments are
									// unused.
									BtnAccount_MouseClick(null, null);

								}
								else
								{
									// Another signed-in device of this account must approve this one first
									// (user/affirmDeviceAuth); the same key is checked again until it does.
									label1.Text = "请在已登录的设备上确认登录";
									OpenTimerTirk();
								}
								Console.WriteLine("登录成功");
							}
						}
					});
		}
		#region 定时器
		private void OpenTimerTirk()
		{
			this.StopTimerTirk();
			// Clearing requesting lets a restart after a pending request resume checks instead of
			// skipping every tick.
			requesting = false;
			loopCheck = new LoopCheckThread(OnTickLoop);
			loopCheck.StartLoop(800);
		}

		public void StopTimerTirk()
		{
			if (loopCheck != null)
			{
				loopCheck.StopPing();
			}
		}
		#endregion

		private void BtnRegister_MouseClick(object sender, MouseEventArgs e)
		{
			StopTimerTirk();
			Messenger.Default.Send("qrlogin_regiest", "show_login_form");
			this.Parent.Controls.Remove(this);
			this.Dispose();
		}
		private void BtnAccount_MouseClick(object sender, MouseEventArgs e)
		{
			StopTimerTirk();
			Messenger.Default.Send("qrlogin_cancel", "show_login_form");
			this.Parent.Controls.Remove(this);
			this.Dispose();
		}

		/// <summary>
		/// 生成二维码
		/// </summary>
		/// <param name="str"></param>
		private Bitmap CreateBitmapCode(string str)
		{
			QRCodeEncoder qRCodeEncoder = new QRCodeEncoder
			{
				QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
				QRCodeScale = 4,
				QRCodeVersion = 0,
				QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M,
				QRCodeBackgroundColor = Color.White,
				QRCodeForegroundColor = Color.Black
			};
			// The text is encoded as UTF-8 bytes with error-correction level M.
			return qRCodeEncoder.Encode(str, System.Text.Encoding.UTF8);
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			label1.Text = "请使用APP端扫码登录";
			// Requests a new key and restarts polling, and hides pictureBox1 so the new code
			// shows.
			RequestCodeKey();
			this.pictureBox1.Visible = false;
		}
	}
}
