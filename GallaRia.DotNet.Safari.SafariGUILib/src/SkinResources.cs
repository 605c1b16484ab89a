/*
 * Loads a skin's fonts, colours and image list once from a skin folder and hands them to callers
 * through one shared instance. readSkin builds the instance, and getSkin returns it afterwards.
 * The constructor deserializes the three settings objects from the folder and loads a fixed set of
 * images into fields. Any section that fails is replaced by a default object, and then all three
 * objects are serialized back to the folder. The getters either return a cached image or read a
 * file from the Images subfolder on every access. disposeSkin releases the cached images and the
 * settings objects.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;

namespace GallaRia.DotNet.Safari.SafariGUILib
{
	/// <summary>
	/// Holds the deserialized skin settings and the images loaded at start-up. Every getter maps a
	/// fixed array index to a named resource, so the order of entries in the skin files decides
	/// what each name returns.
	/// </summary>
	public class SkinResources
	{
		/// <summary>
		/// Marks whether readSkin has already built the shared instance. It is static, so it is
		/// shared by the whole process.
		/// </summary>
		private static bool m_blnInstance = false;
		/// <summary>
		/// The single shared instance. It stays null until readSkin succeeds.
		/// </summary>
		private static SkinResources m_skinInstance;
				
		/// <summary>
		/// The skin folder passed to readSkin, used for both reading and writing the settings
		/// files. It is static, so the last constructed instance sets it for everyone.
		/// </summary>
		private static string m_strSkinSource;
		/// <summary>
		/// The Images subfolder of the skin folder. Every image path is built by combining this
		/// folder with an entry's m_strSrc.
		/// </summary>
		private static string m_strSkinImageSource;

		/// <summary>
		/// The fonts, colours and image list read from the skin folder, or default-constructed
		/// objects when reading fails. The getters index into their arrays.
		/// </summary>
		private SafariFonts  m_sfFonts;
		private SafariColors m_scColors;
		private SafariImages m_siImages;

		/// <summary>
		/// Images loaded once in the constructor and kept open. Because Image.FromFile holds its
		/// source file until the image is disposed, these files stay in use until disposeSkin.
		/// </summary>
		private Image m_imgBackTitleBar;
		private Image m_imgMinOff;
		private Image m_imgMinOn;
		private Image m_imgMaxOff1;
		private Image m_imgMaxOn1;
		private Image m_imgMinOff2;
		private Image m_imgMinOn2;
		private Image m_imgCloseOff;
		private Image m_imgCloseOn;
		private Image m_imgButtonOff;
		private Image m_imgButtonOn;
		private Image m_imgZ0;
		private Image m_imgZ1;
		private Image m_imgZ2;
		private Image m_imgZ3;
		private Image m_imgZ4;
		private Image m_imgZ5;

		/// <summary>
		/// Private, so an instance is only created through readSkin. The three sections load
		/// independently, so a failure in one does not stop the others. A section that cannot be read sets errorFlag,
		/// and then the folder is rewritten with whatever objects ended up in the fields.
		/// </summary>
		private SkinResources (string strSkinSource)
		{
			m_blnInstance        = false;
			m_strSkinSource      = strSkinSource;
			// Example: a skin folder of C:\Skin gives C:\Skin\Images as the image folder.
			m_strSkinImageSource = Path.Combine (strSkinSource, "Images");
			bool errorFlag = false;

			try
			{
				// If deserialization throws for any reason, the catch below substitutes a default
				// SafariFonts and the constructor continues.
				m_sfFonts = SafariFonts.deserializeObject (m_strSkinSource);
			}
			catch (Exception)
			{
				errorFlag = true;
				m_sfFonts = new SafariFonts ();
			}

			try
			{
				// Same pattern as fonts: any exception leads to a default SafariColors being
				// stored and later written back.
				m_scColors = SafariColors.deserializeObject (m_strSkinSource);
			}
			catch (Exception)
			{
				errorFlag = true;
				m_scColors = new SafariColors ();
			}

			try
			{
				// The image list and the cached images share one try block, but a missing or
				// unreadable image file keeps the image list as it was read and fails readSkin.
				m_siImages = SafariImages.deserializeObject (m_strSkinSource);

				// Cached entries are indices 0–8, 10–11 and 59–64. Index 9 is skipped here and
				// read on each access by IMAGES_RESIZECONTROL. The list must therefore hold at
				// least 65 entries, or indexing throws and readSkin fails.
				m_imgBackTitleBar	= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [0].m_strSrc));
				m_imgMinOff				= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [1].m_strSrc));
				m_imgMinOn				= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [2].m_strSrc));
				m_imgMaxOff1			= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [3].m_strSrc));
				m_imgMaxOn1				= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [4].m_strSrc));
				m_imgMinOff2			= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [5].m_strSrc));
				m_imgMinOn2				= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [6].m_strSrc));
				m_imgCloseOff			= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [7].m_strSrc));
				m_imgCloseOn			= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [8].m_strSrc));
				m_imgButtonOff		= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [10].m_strSrc));
				m_imgButtonOn			= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [11].m_strSrc));
				// Indices 59 to 64 fill the six Z images in order. Example: entry 62 becomes
				// m_imgZ3.
				m_imgZ0						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [59].m_strSrc));
				m_imgZ1						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [60].m_strSrc));
				m_imgZ2						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [61].m_strSrc));
				m_imgZ3						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [62].m_strSrc));
				m_imgZ4						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [63].m_strSrc));
				m_imgZ5						= Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [64].m_strSrc));
			}
			catch (Exception)
			{
				// m_siImages is reset only when the list itself could not be read. An image that
				// cannot be loaded from a list that was read is passed on to readSkin's caller.
				if (m_siImages == null)
				{
					errorFlag = true;
					m_siImages = new SafariImages ();
				}
				else
					throw;
			}

			// Runs only when at least one section failed. It serializes the current fonts, colours
			// and images objects, a mix of loaded and default ones, back to the skin folder. An
			// exception from writing leaves the constructor, so readSkin does not complete.
			if (errorFlag)
				writeSkin ();
		}

		/// <summary>
		/// Builds the shared instance from the given folder on the first call. Any later call
		/// throws, so the skin folder can be set only once per process.
		/// </summary>
		public static void readSkin (string strSkinSource)
		{
			if (!m_blnInstance)
			{
				m_skinInstance = new SkinResources (strSkinSource);
				// The flag is set only after the constructor returns. If the constructor throws,
				// the flag stays false and readSkin can be called again.
				m_blnInstance = true;
			}
			else
				throw new Exception ("Skin already loaded.");
		}

		/// <summary>
		/// This function retrieves the current instance of the skin class
		/// </summary>
		/// <returns>Returns instance of skin</returns>
		public static SkinResources getSkin ()
		{
			// Returns null until readSkin has completed successfully.
			return m_skinInstance;
		}

		/// <summary>
		/// This function unloads all skin resources.
		/// </summary>
		public void disposeSkin ()
		{
			// Releases the three settings objects first and then disposes every cached image. The
			// catch only rethrows, so an exception from any step stops the remaining steps.
			try
			{
				m_siImages.unloadImages	();
				m_scColors.unloadColors	();
				m_sfFonts.unloadFonts		();

				// Each cached field is disposed only when set, so a field that was left null
				// during loading is skipped and the images after it are still disposed.
				if (m_imgBackTitleBar != null) m_imgBackTitleBar.Dispose	();
				if (m_imgButtonOff != null) m_imgButtonOff.Dispose		();
				if (m_imgButtonOn != null) m_imgButtonOn.Dispose			();
				if (m_imgCloseOff != null) m_imgCloseOff.Dispose			();
				if (m_imgCloseOn != null) m_imgCloseOn.Dispose			();
				if (m_imgMaxOff1 != null) m_imgMaxOff1.Dispose			();
				if (m_imgMaxOn1 != null) m_imgMaxOn1.Dispose				();
				if (m_imgMinOff != null) m_imgMinOff.Dispose				();
				if (m_imgMinOff2 != null) m_imgMinOff2.Dispose			();
				if (m_imgMinOn != null) m_imgMinOn.Dispose				();
				if (m_imgMinOn2 != null) m_imgMinOn2.Dispose				();
				if (m_imgZ0 != null) m_imgZ0.Dispose						();
				if (m_imgZ1 != null) m_imgZ1.Dispose						();
				if (m_imgZ2 != null) m_imgZ2.Dispose						();
				if (m_imgZ3 != null) m_imgZ3.Dispose						();
				if (m_imgZ4 != null) m_imgZ4.Dispose						();
				if (m_imgZ5 != null) m_imgZ5.Dispose						();
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// This function writes the skin to file
		/// </summary>
		public void writeSkin ()
		{
			// Writes the three objects to the skin folder in the order fonts, colours, images.
			// Each write uses the static skin folder, not a per-instance path.
			SafariFonts.serializeObject (m_strSkinSource, m_sfFonts);
			SafariColors.serializeObject (m_strSkinSource, m_scColors);
			SafariImages.serializeObject (m_strSkinSource, m_siImages);
		}

		// ----- FONTS -------
		public Font FONTS_DEFAULT										{get{return m_sfFonts.m_sfntArrFonts [0].toFont ();}}
		/// <summary>
		/// Each font getter indexes m_sfFonts.m_sfntArrFonts with a fixed position from 0 to 13 and
		/// calls toFont on every read. The fonts array therefore needs at least 14 entries for all
		/// getters to succeed.
		/// </summary>
		public Font FONTS_CONTROL										{get{return m_sfFonts.m_sfntArrFonts [1].toFont ();}}
		public Font FONTS_SUBCONTROL								{get{return m_sfFonts.m_sfntArrFonts [2].toFont ();}}
		public Font FONTS_MESSAGE										{get{return m_sfFonts.m_sfntArrFonts [3].toFont ();}}
		public Font FONTS_CAPTION										{get{return m_sfFonts.m_sfntArrFonts [4].toFont ();}}
		public Font FONTS_DATA											{get{return m_sfFonts.m_sfntArrFonts [5].toFont ();}}
		public Font FONTS_MENU											{get{return m_sfFonts.m_sfntArrFonts [6].toFont ();}}
		public Font FONTS_GRID											{get{return m_sfFonts.m_sfntArrFonts [7].toFont ();}}
		public Font FONTS_SUBTOOLBAR								{get{return m_sfFonts.m_sfntArrFonts [8].toFont ();}}
		public Font FONTS_SUB_MESSAGE								{get{return m_sfFonts.m_sfntArrFonts [9].toFont ();}}
		public Font FONTS_MESSAGE_2									{get{return m_sfFonts.m_sfntArrFonts [10].toFont ();}}
		public Font FONTS_CONTROL_2									{get{return m_sfFonts.m_sfntArrFonts [11].toFont ();}}
		public Font FONTS_SUB_CONTROL_2							{get{return m_sfFonts.m_sfntArrFonts [12].toFont ();}}
		public Font FONTS_COMBO											{get{return m_sfFonts.m_sfntArrFonts [13].toFont ();}}


		// ----- COLORS ------
		public Color COLORS_FORE_DEFAULT_TEXT														{get{return m_scColors.m_sclrArrColors [0].toColor ();}}
		/// <summary>
		/// Colours follow the same scheme as fonts. Each getter reads m_scColors.m_sclrArrColors at
		/// a fixed index from 0 to 29 and converts it with toColor, so 30 entries are needed.
		/// </summary>
		public Color COLORS_FORE_CONTROL_TEXT														{get{return m_scColors.m_sclrArrColors [1].toColor ();}}
		public Color COLORS_FORE_SUBCONTROL_TEXT												{get{return m_scColors.m_sclrArrColors [2].toColor ();}}
		public Color COLORS_FORE_MESSAGE_TEXT														{get{return m_scColors.m_sclrArrColors [3].toColor ();}}
		public Color COLORS_FORE_CAPTION_TEXT														{get{return m_scColors.m_sclrArrColors [4].toColor ();}}
		public Color COLORS_FORE_DATA_TEXT															{get{return m_scColors.m_sclrArrColors [5].toColor ();}}
		public Color COLORS_FORE_MENU_TEXT															{get{return m_scColors.m_sclrArrColors [6].toColor ();}}
		public Color COLORS_BACK_LISTBOX_ITEM														{get{return m_scColors.m_sclrArrColors [7].toColor ();}}
		public Color COLORS_BACK_LISTBOX_SELECTED												{get{return m_scColors.m_sclrArrColors [8].toColor ();}}
		public Color COLORS_BACK_COMBOBOX_ITEM													{get{return m_scColors.m_sclrArrColors [9].toColor ();}}
		public Color COLORS_BACK_COMBOBOX_SELECTED											{get{return m_scColors.m_sclrArrColors [10].toColor ();}}
		public Color COLORS_BACK_COMBOBOX_DROPDOWN											{get{return m_scColors.m_sclrArrColors [11].toColor ();}}
		public Color COLORS_BACK_CONTROL																{get{return m_scColors.m_sclrArrColors [12].toColor ();}}
		public Color COLORS_BACK_SUBCONTROL															{get{return m_scColors.m_sclrArrColors [13].toColor ();}}
		public Color COLORS_BACK_MENU_SELECTLEFT												{get{return m_scColors.m_sclrArrColors [14].toColor ();}}
		public Color COLORS_BACK_MENU_SELECTRIGHT												{get{return m_scColors.m_sclrArrColors [15].toColor ();}}
		public Color COLORS_BACK_MENUITEM																{get{return m_scColors.m_sclrArrColors [16].toColor ();}}
		public Color COLORS_BORDER_FORM																	{get{return m_scColors.m_sclrArrColors [17].toColor ();}}
		public Color COLORS_BORDER_CONTROL															{get{return m_scColors.m_sclrArrColors [18].toColor ();}}
		public Color COLORS_FILL_HEXAGON																{get{return m_scColors.m_sclrArrColors [19].toColor ();}}
		public Color COLORS_FILL_MENU																		{get{return m_scColors.m_sclrArrColors [20].toColor ();}}
		public Color COLORS_FILL_COMBOBOX_TRI														{get{return m_scColors.m_sclrArrColors [21].toColor ();}}
		public Color COLORS_FILL_MENU_LEFTBAR														{get{return m_scColors.m_sclrArrColors [22].toColor ();}}
		public Color COLORS_DRAW_HEXAGON																{get{return m_scColors.m_sclrArrColors [23].toColor ();}}
		public Color COLORS_BACK_FORM																		{get{return m_scColors.m_sclrArrColors [24].toColor ();}}
		public Color COLORS_BACK_SUBFORM																{get{return m_scColors.m_sclrArrColors [25].toColor ();}}
		public Color COLORS_BACK_GRID																		{get{return m_scColors.m_sclrArrColors [26].toColor ();}}
		public Color COLORS_BACK_GRIDCAPTION														{get{return m_scColors.m_sclrArrColors [27].toColor ();}}
		public Color COLORS_FORE_COMBOBOX_SELECTED											{get{return m_scColors.m_sclrArrColors [28].toColor ();}}
		public Color COLORS_FILL_HEXAGON_BAR														{get{return m_scColors.m_sclrArrColors [29].toColor ();}}

		
		// ----- IMAGES -------
		public Image IMAGES_BACK_TITLEBAR										{get{return m_imgBackTitleBar;}}
		/// <summary>
		/// Cached getters return the same Image object on every read. A caller that disposes it
		/// breaks later reads and disposeSkin.
		/// </summary>
		public Image IMAGES_MINIMIZED_OFF										{get{return m_imgMinOff;}}
		public Image IMAGES_MINIMIZED_ON										{get{return m_imgMinOn;}}
		public Image IMAGES_MAXIMIZED_OFF1									{get{return m_imgMaxOff1;}}
		public Image IMAGES_MAXIMIZED_ON1										{get{return m_imgMaxOn1;}}
		/// <summary>
		/// IMAGES_MAXIMIZED_OFF2 and IMAGES_MAXIMIZED_ON2 return the fields loaded from indices 5
		/// and 6, named m_imgMinOff2 and m_imgMinOn2.
		/// </summary>
		public Image IMAGES_MAXIMIZED_OFF2									{get{return m_imgMinOff2;}}
		public Image IMAGES_MAXIMIZED_ON2										{get{return m_imgMinOn2;}}
		public Image IMAGES_CLOSEOFF												{get{return m_imgCloseOff;}}
		public Image IMAGES_CLOSEON													{get{return m_imgCloseOn;}}
		/// <summary>
		/// This and the other non-cached getters call Image.FromFile on every read, so each access
		/// opens the file again and returns a new Image. The class keeps no reference to that
		/// Image, so only the caller can dispose it. A missing file or a too-short image list
		/// throws to the caller.
		/// </summary>
		public Image IMAGES_RESIZECONTROL										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [9].m_strSrc));}}
		public Image IMAGES_BUTTONOFF												{get{return m_imgButtonOff;}}
		public Image IMAGES_BUTTONON												{get{return m_imgButtonOn;}}
		/// <summary>
		/// Index 12 is the first of the per-read images. Indices 12 to 58 are each loaded from disk
		/// on every access.
		/// </summary>
		public Image IMAGES_BACK_SUBTOOLBAR									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [12].m_strSrc));}}
		public Image IMAGES_DIALUPOFF												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [13].m_strSrc));}}
		public Image IMAGES_DIALUPON												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [14].m_strSrc));}}
		public Image IMAGES_VPNOFF													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [15].m_strSrc));}}
		public Image IMAGES_VPNON														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [16].m_strSrc));}}
		public Image IMAGES_CONNECTOFF											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [17].m_strSrc));}}
		public Image IMAGES_CONNECTON												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [18].m_strSrc));}}
		public Image IMAGES_MESSAGINGOFF										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [19].m_strSrc));}}
		public Image IMAGES_MESSAGINGON											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [20].m_strSrc));}}
		public Image IMAGES_APPLICATIONS_OFF								{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [21].m_strSrc));}}
		public Image IMAGES_APPLICATIONS_ON									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [22].m_strSrc));}}
		public Image IMAGES_SUPPORT_OFF											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [23].m_strSrc));}}
		public Image IMAGES_SUPPORT_ON											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [24].m_strSrc));}}
		public Image IMAGES_SMALL_LOGO											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [25].m_strSrc));}}
		public Image IMAGES_BACK_FORM												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [26].m_strSrc));}}
		public Image IMAGES_BACK_SUBFORM										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [27].m_strSrc));}}
		public Image IMAGES_BACK_STATUSBAR									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [28].m_strSrc));}}
		public Image IMAGES_EXCLAMATION											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [29].m_strSrc));}}
		public Image IMAGES_QUESTION												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [30].m_strSrc));}}
		public Image IMAGES_SPLASH													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [31].m_strSrc));}}
		/// <summary>
		/// Builds a new Icon from the file at index 32 on every read, instead of an Image. The
		/// caller owns the returned icon.
		/// </summary>
		public Icon IMAGES_ICON															{get{return new Icon (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [32].m_strSrc));}}
		public Image IMAGES_INFORMATION											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [33].m_strSrc));}}
		public Image IMAGES_ERROR														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [34].m_strSrc));}}
		public Image IMAGES_SMS_READMAIL										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [35].m_strSrc));}}
		public Image IMAGES_SMS_INBOX												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [36].m_strSrc));}}
		public Image IMAGES_SMS_OUTBOX											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [37].m_strSrc));}}
		public Image IMAGES_SMS_DRAFT												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [38].m_strSrc));}}
		public Image IMAGES_SMS_SENTITEM										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [39].m_strSrc));}}
		public Image IMAGES_SMS_DELETEITEM									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [40].m_strSrc));}}
		public Image IMAGES_SMS_UPDATES											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [41].m_strSrc));}}
		public Image IMAGES_UNREADEMAIL											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [42].m_strSrc));}}
		public Image IMAGES_SENDSMS													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [43].m_strSrc));}}
		public Image IMAGES_BUBBLE													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [44].m_strSrc));}}
		public Image IMAGES_INIT_CON_STATUS									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [45].m_strSrc));}}
		public Image IMAGES_BACK_SHORTCUT_BAR								{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [46].m_strSrc));}}
		public Image IMAGES_COLLAPSE												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [47].m_strSrc));}}
		public Image IMAGES_EXPAND													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [48].m_strSrc));}}
		public Image IMAGES_SCDROPDOWN_OFF									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [49].m_strSrc));}}
		public Image IMAGES_SCDROPDOWN_ON										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [50].m_strSrc));}}
		public Image IMAGES_HELP_QUESTION										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [51].m_strSrc));}}
		public Image IMAGES_CIRCLEARROW_OFF									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [52].m_strSrc));}}
		public Image IMAGES_CIRCLEARROW_ON									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [53].m_strSrc));}}
		public Image IMAGES_TOWER														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [54].m_strSrc));}}
		public Image IMAGES_DOT_OFF1												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [55].m_strSrc));}}
		public Image IMAGES_DOT_ON1													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [56].m_strSrc));}}
		public Image IMAGES_DOT_OFF2												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [57].m_strSrc));}}
		public Image IMAGES_DOT_ON2													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [58].m_strSrc));}}
		/// <summary>
		/// The six Z getters return the images cached from indices 59 to 64, so these files stay
		/// open until disposeSkin.
		/// </summary>
		public Image IMAGES_Z0															{get{return m_imgZ0;}}
		public Image IMAGES_Z1															{get{return m_imgZ1;}}
		public Image IMAGES_Z2															{get{return m_imgZ2;}}
		public Image IMAGES_Z3															{get{return m_imgZ3;}}
		public Image IMAGES_Z4															{get{return m_imgZ4;}}
		public Image IMAGES_Z5															{get{return m_imgZ5;}}
		/// <summary>
		/// From index 65 on, every image is again read from disk per access, up to index 91.
		/// </summary>
		public Image IMAGES_ABOUTUS													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [65].m_strSrc));}}
		public Image IMAGES_ZMA1														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [66].m_strSrc));}}
		public Image IMAGES_ZMA2														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [67].m_strSrc));}}
		public Image IMAGES_ZMA3														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [68].m_strSrc));}}			
		public Image IMAGES_BUTTON_OFF2											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [69].m_strSrc));}}
		public Image IMAGES_BUTTON_ON2											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [70].m_strSrc));}}
		public Image IMAGES_FORM_BOTTOM											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [71].m_strSrc));}}
		public Image IMAGES_LOTUS_UPDATES										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [72].m_strSrc));}}
		public Image IMAGES_OUTLOOK_UPDATES									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [73].m_strSrc));}}
		public Image IMAGES_SIM_UPDATES											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [74].m_strSrc));}}
		public Image IMAGES_WLAN														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [75].m_strSrc));}}
		public Image IMAGES_DIALUP													{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [76].m_strSrc));}}
		public Image IMAGES_GPRS														{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [77].m_strSrc));}}
		public Image IMAGES_LAN															{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [78].m_strSrc));}}
		public Image IMAGES_SMS															{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [79].m_strSrc));}}
		public Image IMAGES_NO_SIGNAL												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [80].m_strSrc));}}
		public Image IMAGES_ABOUTUS_BG											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [81].m_strSrc));}}
		public Image IMAGES_LOC_HOME												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [82].m_strSrc));}}
		public Image IMAGES_LOC_OFFICE											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [83].m_strSrc));}}
		public Image IMAGES_LOC_ROAMING											{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [84].m_strSrc));}}
		public Image IMAGES_ONLINE_SUPPORT_BG								{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [85].m_strSrc));}}
		public Image IMAGES_SUPPORT_SENDSMS									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [86].m_strSrc));}}
		public Image IMAGES_SUPPORT_CALL										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [87].m_strSrc));}}
		public Image IMAGES_SUPPORT_ONLINE									{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [88].m_strSrc));}}
		public Image IMAGES_SUPPORT_SENDEMAIL								{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [89].m_strSrc));}}
		public Image IMAGES_SMS_PHONEBOOK										{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [90].m_strSrc));}}
		/// <summary>
		/// The highest index used is 91. The image list needs at least 92 entries for every getter
		/// to work, while construction itself needs only 65.
		/// </summary>
		public Image IMAGES_WLAN_WEP												{get{return Image.FromFile (Path.Combine (m_strSkinImageSource, m_siImages.m_simgArrImages [91].m_strSrc));}}
	}
}
