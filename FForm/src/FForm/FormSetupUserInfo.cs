/*
 * Edits the login user's hospital, doctor, basic-data user and stamp settings on one setup panel.
 * Open fills the combos from Model.Users and Model.Hospitals and restores earlier choices from
 * Model.LoginUser; the change handlers on the user and hospital combos copy the selected entry
 * into the text boxes through AssignInfo. Save checks the hospital number, writes the box values
 * back into Model.LoginUser and persists them through Model.Users. RefreshLayout places the edit
 * controls in rows 35 pixels apart, and _Render draws the matching labels and group frames. Save
 * reads the combo selections, so Open has to populate the combos first.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

using NorlaDor.Control;
using NorlaDor.Ysr.Model;
using System.Drawing.Drawing2D;

namespace FForm
{
	public class FormSetupUserInfo : UBControl
	{
		public FormModel Model { get; set; }
		protected FormUserInfo current;

		protected UBComboBox cmbUser = new UBComboBox();
		protected UBBorderTextBox edHospital = new UBBorderTextBox();
		protected UBBorderTextBox edHosNumber = new UBBorderTextBox();
		protected UBBorderTextBox edLicense = new UBBorderTextBox();
		protected UBComboBox cmbHospitals = new UBComboBox();
		protected UBBorderTextBox edDoctor = new UBBorderTextBox();
		protected UBBorderTextBox edAddress = new UBBorderTextBox();
		protected UBBorderTextBox edTel = new UBBorderTextBox();
		protected UBBorderTextBox edBizNum = new UBBorderTextBox();
		protected UBBorderTextBox edCategory = new UBBorderTextBox();
		protected UBBorderTextBox edType = new UBBorderTextBox();
		protected UBComboBox cmbBasicData = new UBComboBox();

		/// <summary>
		/// The two check boxes are drawn child controls added in the constructor; the text boxes
		/// and combos are added as window controls in Open.
		/// </summary>
		protected UBCtrlCheckBox chkUseHospitalStamp = new UBCtrlCheckBox();
		protected UBCtrlCheckBox chkUseUserStamp = new UBCtrlCheckBox();

		protected UBComboBox cmbHospital = new UBComboBox();

		public FormSetupUserInfo()
		{
			chkUseHospitalStamp.Create(10, 0, 0, 100, 30);
			chkUseHospitalStamp.Caption = "병원 직인 이미지 사용";

			chkUseUserStamp.Create(20, 0, 0, 100, 30);
			chkUseUserStamp.Caption = "사용자 직인 이미지 사용";

			AddControl(chkUseHospitalStamp);
			AddControl(chkUseUserStamp);

			cmbUser.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
			cmbBasicData.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;
			cmbHospital.ButtonImage = NorlaDor.Ysr.Properties.Resources.ComboButton;

			edAddress.Multiline = true;
			// The handlers are attached here, so the selections that Open sets already fill the
			// text boxes.
			cmbUser.SelectedIndexChanged += CmbUser_SelectedIndexChanged;
			cmbHospital.SelectedIndexChanged += CmbHospital_SelectedIndexChanged;
		}

		void CmbHospital_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedItem can be null, and the hospital overload of AssignInfo ignores null.
			AssignInfo((UBHospitalData)cmbHospital.SelectedItem);
		}

		void CmbUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			AssignInfo((UBUserInfoData)cmbUser.SelectedItem);
		}

		protected void AssignInfo(UBUserInfoData data)
		{
			// The combo items come from Model.Users.Data and must be FormUserInfo at runtime. Only
			// the doctor and licence boxes are overwritten.
			FormUserInfo info = (FormUserInfo)data;

			edDoctor.Text = info.uname;
			edLicense.Text = info.license;
		}

		/// <summary>
		/// Returns false before touching LoginUser when the hospital number matches no known
		/// hospital, so a failed save leaves LoginUser unchanged. The doctor name and licence are
		/// each stored in two option fields.
		/// </summary>
		protected bool SaveCurrentItem()
		{
			// 요양기관번호로 찾기(병원정보)
			UBHospitalData info = Model.Hospitals.FindHospital(edHosNumber.Text);
			if (info == null) return false;

			Model.LoginUser.optHospital = edHosNumber.Text;
			Model.LoginUser.optName = Model.LoginUser.optDoctorName = edDoctor.Text;
			Model.LoginUser.optLicense = Model.LoginUser.optDoctorLicense = edLicense.Text;

			Model.LoginUser.optType1 = edCategory.Text;
			Model.LoginUser.optType2 = edType.Text;
			return true;
		}

		public bool Save()
		{
			if (SaveCurrentItem() == false)
			{
				UBMsgBox.Show("요양기관번호가 잘못되었습니다.", "확인", System.Windows.Forms.MessageBoxButtons.OK);
				return false;
			}

			// Configuration is persisted here, before the basic-data user ID and stamp flags are
			// set; those values are persisted afterwards by SaveSetupUserInfo.
			Model.Users.SaveConfiguration(Model.LoginUser);

			// Index 0 is the placeholder entry added in Open, so choosing it clears the basic-data
			// user ID.
			if (cmbBasicData.SelectedIndex == 0)
				Model.LoginUser.optUserID = "";
			else
			{
				FormUserInfo account = (FormUserInfo)cmbBasicData.SelectedItem;
				Model.LoginUser.optUserID = account.userid;
			}

			// The flags are stored as "1" and "0" strings, and Open restores them by comparing
			// with "1".
			Model.LoginUser.optApplyHospitalStamp = chkUseHospitalStamp.Checked ? "1" : "0";
			Model.LoginUser.optApplyUserStamp = chkUseUserStamp.Checked ? "1" : "0";

			Model.Users.SaveSetupUserInfo(Model.LoginUser);

			return true;
		}

		protected void AssignInfo(UBHospitalData hospital)
		{
			if (hospital != null)
			{
				edHospital.Text = hospital.HName;
				edHosNumber.Text = hospital.yoyangnum;
				edAddress.Text = hospital.address;
				edTel.Text = hospital.telNo;
				edBizNum.Text = hospital.sujnum;
			}
		}

		public override void Open(UBCursor cursor)
		{
			this.Cursor = cursor;

			AddWinControl(cmbUser);
			AddWinControl(edHospital);
			AddWinControl(edHosNumber);
			AddWinControl(edLicense);
			AddWinControl(edDoctor);
			AddWinControl(edAddress);
			AddWinControl(edTel);
			AddWinControl(edBizNum);
			AddWinControl(edCategory);
			AddWinControl(edType);
			AddWinControl(cmbBasicData);
			AddWinControl(cmbHospital);

			// The placeholder goes first so that index 0 means no basic-data user.
			cmbBasicData.Items.Add("<선택안함>");

			for (int i = 0; i < Model.Users.Data.Count; i++)
			{
				// Only users with accessDeny 0 are listed, in both combos, so a user sits at index
				// i in cmbUser and at i+1 in cmbBasicData.
				if (Model.Users.Data[i].accessDeny == 0)
				{
					cmbUser.Items.Add(Model.Users.Data[i]);
					cmbBasicData.Items.Add(Model.Users.Data[i]);
				}
			}

			for (int i = 0; i < Model.Hospitals.Data.Count; i++)
			{
				cmbHospital.Items.Add(Model.Hospitals.Data[i]);
			}

			// The first user is the default and is replaced by the first user whose name equals
			// LoginUser.optName; each selection change refills the doctor and licence boxes.
			if (cmbUser.Items.Count > 0)
				cmbUser.SelectedIndex = 0;

			for (int i = 0; i < cmbUser.Items.Count; i++)
			{
				if (((UBUserInfoData)cmbUser.Items[i]).uname == Model.LoginUser.optName)
				{
					cmbUser.SelectedIndex = i;
					break;
				}
			}

			// This assignment is always superseded by the branch below; a stored hospital number
			// takes precedence over the current hospital.
			cmbHospital.SelectedItem = Model.Hospitals.Current;
			if (string.IsNullOrEmpty(Model.LoginUser.optHospital) == false)
				cmbHospital.SelectedItem = Model.Hospitals.FindHospital(Model.LoginUser.optHospital);
			else
				cmbHospital.SelectedItem = Model.Hospitals.Current;
			
			// The placeholder is the default and is replaced only when a basic-data user ID has
			// been saved.
			cmbBasicData.SelectedIndex = 0;
			string userid = ((FormUserInfo)Model.Users.LoginUser).optUserID;
			if( string.IsNullOrEmpty(userid) == false )
			{
				UBUserInfoData user = Model.Users.FindUser( userid );
				cmbBasicData.SelectedItem = user;
			}

			FormUserInfo info = (FormUserInfo)Model.Users.LoginUser;
			chkUseHospitalStamp.Checked = (info.optApplyHospitalStamp == "1" ? true : false);
			chkUseUserStamp.Checked = (info.optApplyUserStamp == "1" ? true : false);

			edCategory.Text = info.optType1;
			edType.Text = info.optType2;

			// These run after the combo events, so a saved name or licence overrides what the user
			// selection filled in.
			if (string.IsNullOrEmpty(info.optName) == false)
				edDoctor.Text = info.optName;

			if (string.IsNullOrEmpty(info.optLicense) == false)
				edLicense.Text = info.optLicense;
		}

		public void Refresh()
		{
			RefreshLayout();
		}

		/// <summary>
		/// Rows are 35 pixels apart from y+78. The address box is 40 high, so the row after it is
		/// 45 lower, and right-column controls are placed relative to width.
		/// </summary>
		protected override void RefreshLayout()
		{
			cmbUser.SetBounds(134, (int)y + 78, 160, 30);
			edHospital.SetBounds(134, (int)y + 113, (int)width - 142, 30);

			edHosNumber.SetBounds(134, (int)y + 148, 160, 30);
			edLicense.SetBounds(134, (int)y + 183, 160, 30);
			cmbHospital.SetBounds((int)width - 220, (int)y + 183, 212, 30);

			edDoctor.SetBounds(134, (int)y + 218, 160, 30);
			edAddress.SetBounds(134, (int)y + 253, (int)width - 240, 40);

			edTel.SetBounds(134, (int)y + 298, 160, 30);
			edBizNum.SetBounds(134, (int)y + 333, 160, 30);
			edCategory.SetBounds(134, (int)y + 368, 160, 30);
			edType.SetBounds((int)width - 168, (int)y + 368, 160, 30);

			cmbBasicData.SetBounds(134, (int)y + 458, 160, 30);

			// The check boxes use fixed coordinates that are not offset by y.
			chkUseHospitalStamp.SetBounds(15, 515, 200, 30);
			chkUseUserStamp.SetBounds(225, 515, 200, 30);
		}

		protected override void _Render(System.Drawing.Graphics g, float left, float top, UBCursor cursor)
		{
			RectangleF rc = ConvertToScreen(rcBounds, left, top, cursor.ZoomFactor);

			RectangleF rcGroups = rc;
			rcGroups.Y += 10;
			rcGroups.X += 0;
			rcGroups.Width = rc.Width;
			rcGroups.Height = 30;

			Font font = new System.Drawing.Font("맑은 고딕", 10, FontStyle.Bold);
			Font fontBasic = new System.Drawing.Font("맑은 고딕", 9);

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.Trimming = StringTrimming.EllipsisCharacter;

			SolidBrush txtBrush = new SolidBrush(Color.FromArgb(34, 34, 34));
			SolidBrush CaptionBkBrush = new SolidBrush(Color.FromArgb(239, 242, 248));
			Pen borderPen = new Pen(Color.FromArgb(204, 209, 217));

			StringFormat label_sf = new StringFormat();
			label_sf.Alignment = StringAlignment.Far;
			label_sf.LineAlignment = StringAlignment.Center;
			label_sf.FormatFlags = StringFormatFlags.NoWrap;
			label_sf.Trimming = StringTrimming.EllipsisCharacter;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4, true, true, false, false))
			{
				RectangleF rcText = rcGroups;
				rcText.X = rcText.X + 15;

				g.FillPath(CaptionBkBrush, path);
				g.DrawString("사용자별 병원정보", font, txtBrush, rcText, sf);
				g.DrawPath(borderPen, path);
			}

			// Labels are right-aligned in a 110-wide column and step down in the same 35-pixel
			// rows as RefreshLayout.
			RectangleF rcLabel = rc;
			rcLabel.X += 5;
			rcLabel.Width = 110;
			rcLabel.Height = 30;
			rcLabel.Y += 50;

			g.DrawString("사용자별 병원정보", fontBasic, txtBrush, rcLabel, label_sf);

			rcLabel.Y += 35;
			g.DrawString("병원이름", fontBasic, txtBrush, rcLabel, label_sf);

			rcLabel.Y += 35;
			g.DrawString("요양기관번호", fontBasic, txtBrush, rcLabel, label_sf);

			rcLabel.Y += 35;
			g.DrawString("면허번호", fontBasic, txtBrush, rcLabel, label_sf);

			// The right-column label reuses the current row with the left-aligned format.
			RectangleF rcSide = rcLabel;
			rcSide.X = width - 305;
			g.DrawString("요양기관선택", fontBasic, txtBrush, rcSide, sf);

			rcLabel.Y += 35;
			g.DrawString("의사명", fontBasic, txtBrush, rcLabel, label_sf);
			rcLabel.Y += 35;

			// The address label uses a 40-high rectangle so it centres against the taller box, and
			// the next row is 45 lower to match the layout.
			rcSide = rcLabel;
			rcSide.Height = 40;
			g.DrawString("병원주소", fontBasic, txtBrush, rcSide, label_sf);
			rcLabel.Y += 45;

			g.DrawString("전화번호", fontBasic, txtBrush, rcLabel, label_sf);
			rcLabel.Y += 35;
			g.DrawString("사업자등록번호", fontBasic, txtBrush, rcLabel, label_sf);
			rcLabel.Y += 35;
			g.DrawString("업종", fontBasic, txtBrush, rcLabel, label_sf);

			rcSide = rcLabel;
			rcSide.X = width - 285;
			g.DrawString("업태", fontBasic, txtBrush, rcSide, label_sf);

			// The first frame is 375 high measured from the top of its header, so it encloses the
			// header and all the rows.
			rcGroups.Height = 375;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4))
			{
				g.DrawPath(borderPen, path);
			}

			// The next header starts 380 below, which leaves a 5-pixel gap after the 375-high
			// frame.
			rcGroups.Y += 380;
			rcGroups.Height = 30;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4, true, true, false, false))
			{
				RectangleF rcText = rcGroups;
				rcText.X = rcText.X + 15;

				g.FillPath(CaptionBkBrush, path);
				g.DrawString("사용자별 기초자료 사용", font, txtBrush, rcText, sf);
				g.DrawPath(borderPen, path);
			}

			// The basic-data label sits 90 below the last label row, inside the second frame.
			rcLabel.Y += 90;
			g.DrawString("기초자료 사용자ID", fontBasic, txtBrush, rcLabel, label_sf);

			rcGroups.Height = 80;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4))
			{
				g.DrawPath(borderPen, path);
			}

			rcGroups.Y += 85;
			rcGroups.Height = 30;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4, true, true, false, false))
			{
				RectangleF rcText = rcGroups;
				rcText.X = rcText.X + 15;

				g.FillPath(CaptionBkBrush, path);
				g.DrawString("직인사용", font, txtBrush, rcText, sf);
				g.DrawPath(borderPen, path);
			}

			rcGroups.Height = 80;

			using (GraphicsPath path = GetRoundRect(rcGroups, 4))
			{
				g.DrawPath(borderPen, path);
			}


			// Child controls such as the check boxes are drawn last, on top of the frames.
			RenderChilds(g, left, top, cursor);
		}
	}
}
