/*
 * Binds an add-in control description to a live Office CommandBar control. It reuses a control
 * already present under the same tag, replaces one whose Id has changed, or adds a new one. A
 * per-tag record under HKCU, at the add-in key plus "\Controls\<tag>", decides whether a missing
 * control is re-created: a record with no matching control leaves it out, except in Publisher
 * while "InPublisherPresent" is 1. Once a live control is bound, the description receives this
 * module and the Office object, then applies its properties through SetProperties. Popups recurse
 * into their children, and apart from the MapPoint check, errors inside the work go to DoError
 * instead of the caller.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Configuration;
using System.Configuration.Install;
using Extensibility;
using Microsoft.Office.Core;
//Support MSO2000
using mso9 = Microsoft.Office.Core;
using Microsoft.Win32;


namespace ObroVik.MSO
{
	#region OBDELIXAddinModule

	public partial class OBDELIXAddinModule : System.Configuration.Install.Installer, IDTExtensibility2
	{
		 /// <exclude/>
		internal void InternalAddControl(
							OBDELIXCommandBarControl control,
							OBDELIXCommandBar			commandBar,
							OBDELIXCommandBarPopup		commandBarPopup,
							bool					checkRegistry,
							bool					forceUpdate)
		{
			// The MapPoint check runs before the try block, so this exception reaches the caller
			// directly instead of being passed to DoError.
			if (applicationType == OBDELIXOfficeHostApp.ohaMapPoint)
				throw new Exception("Can't add a control to MS MapPoint.");

			// Without a target bar or its Office object nothing can be placed, so the call returns
			// without doing anything.
			if (commandBar == null || commandBar.CommandBarObj == null)
				return;

			// cb9 is the Office bar searched first and used for adding when no parent popup is
			// given; the as cast leaves it null when CommandBarObj is not a CommandBar.
			mso9.CommandBar cb9 = commandBar.CommandBarObj as mso9.CommandBar;
			try
			{
				// A description with no control type is handled only by Id. An Id above 1 is found
				// or added as a built-in control, while an Id of 1 or less removes any control
				// under the tag. The return after this block means the switch below only sees
				// typed controls.
				if (control._ControlType == null)
				{
					mso9.CommandBarControl ctrl9 = null;

					try
					{
						// Ids above 1 are added by Id alone, with the Type argument of
						// Controls.Add left as Type.Missing.
						if (control._Id > 1)
						{
							int pos = 0;
							mso9.CommandBar cb9old = null;
							// Lookup by tag starts in the target bar and falls back to a search
							// that is not limited to a bar.
							ctrl9 = FindControlObj(cb9, Type.Missing, control._ControlTag) as mso9.CommandBarControl;
							if (ctrl9 == null)
								ctrl9 = FindControlObj(Type.Missing, control._ControlTag) as mso9.CommandBarControl;
							if (ctrl9 != null)
							{
								RegistryKey subKey = null;
								// A control found under the tag but carrying a different Id is
								// stale. Its record is removed, its parent and index are
								// remembered, and it is deleted so the new Id can go in its place.
								// Removing the record first matters below: with no record, the
								// registry check leaves deleted false and the control is added
								// again.
								if (control._Id != ctrl9.Id)
								{
									try
									{
										// CreateSubKey opens the Controls key, creating it when
										// absent; DeleteSubKey with false does not throw when the
										// tag has no record.
										subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
										if (subKey != null)
										{
											subKey.DeleteSubKey(control._ControlTag, false);
											subKey.Close();
										}
									}
									catch
									{
										if (subKey != null)
											subKey.Close();
									}

									// These values drive the re-add branch below. For example, a
									// stale control at index 3 of bar X is replaced by the new Id
									// at index 3 of X.
									cb9old = ctrl9.Parent;
									pos = ctrl9.Index;
									ctrl9.Delete(false);
									ctrl9 = null;
								}
								else if (applicationType == OBDELIXOfficeHostApp.ohaPublisher)
								{
									// In Publisher a matching control survives only while its
									// record's InPublisherPresent is not 0. A missing value reads
									// as 1, and a value that is not an int makes the cast throw,
									// which the catch absorbs after closing the key.
									try
									{
										subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls\\" + control._ControlTag);
										if (subKey != null)
										{
											if ((int)subKey.GetValue("InPublisherPresent", 1) == 0)
											{
												ctrl9.Delete(false);
												ctrl9 = null;
											}
											subKey.Close();
										}
									}
									catch
									{
										if (subKey != null)
											subKey.Close();
									}
								}
							}
							// Reached when no usable control exists: none was found, or a stale or
							// Publisher-flagged one was just deleted.
							if (ctrl9 == null)
							{
								bool deleted = false;

								// With checkRegistry set, an existing record for the tag marks the
								// control as deleted, so it is not re-created. In Publisher an
								// InPublisherPresent of 1, or no value, overrides this. Without
								// checkRegistry, deleted stays false and an add is always
								// attempted.
								if (checkRegistry)
								{
									RegistryKey subKey = null;
									RegistryKey subKeyControl = null;
									try
									{
										subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
										if (subKey != null)
										{
											subKeyControl = subKey.OpenSubKey(control._ControlTag, false);
											if (subKeyControl != null)
											{
												// Example in Publisher: a control removed above
												// because InPublisherPresent was 0 keeps deleted
												// true here, so nothing is added back. With 1 or no
												// value, deleted becomes false and it is added.
												deleted = true;
												if ((applicationType == OBDELIXOfficeHostApp.ohaPublisher)
													&& ((int)subKeyControl.GetValue("InPublisherPresent", 1) == 1))
												{
													deleted = false;
												}
												subKeyControl.Close();
												subKeyControl = null;
											}
											subKey.Close();
										}
									}
									catch
									{
										if (subKeyControl != null)
											subKeyControl.Close();
										if (subKey != null)
											subKey.Close();
									}
								}

								if (!deleted)
								{
									// A remembered parent with a non-zero index means a stale
									// control was just replaced, so the new one goes back to that
									// bar at that index. Otherwise the position comes from
									// GetControlPosition.
									if (cb9old != null && (pos != 0))
									{
										try
										{
											if (cb9old.Controls != null)
											{
												try
												{
													// Any failure while adding is reported through
													// DoError and leaves ctrl9 null, so nothing is bound
													// to the control.
													ctrl9 = cb9old.Controls.Add(Type.Missing, control._Id, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
												}
												catch (Exception ee)
												{
													// Wrapping puts the Id into the message; the catch
													// around it hands the wrapped exception to DoError.
													throw new Exception("The built-in control with Id=" + control._Id.ToString() +
														" can not be added to command bar: " + ee.Message);
												}
											}
										}
										catch (Exception ex)
										{
											DoError(ex);
										}
									}
									else
									{
										// Any index left over from the stale-control step is
										// discarded before a fresh position is computed.
										pos = 0;
										if (commandBarPopup != null)
										{
											try
											{
												// Children of a popup live on the popup's own
												// CommandBar, so the position is computed on that
												// bar and the control is added to the popup's
												// Controls. A position of 0 leaves Before as
												// Type.Missing, which appends at the end.
												mso9.CommandBarPopup parentPopup = commandBarPopup.ControlObj as mso9.CommandBarPopup;
												if (parentPopup.Controls != null)
												{
													try
													{
														pos = GetControlPosition(parentPopup.CommandBar, control);
														ctrl9 = parentPopup.Controls.Add(Type.Missing, control._Id, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
													}
													catch (Exception er)
													{
														throw new Exception("The built-in control with Id=" + control._Id.ToString() +
															" can not be added to a popup: " + er.Message);
													}
												}
											}
											catch (Exception ex)
											{
												DoError(ex);
											}
										}
										else
										{
											try
											{
												if (cb9.Controls != null)
												{
													try
													{
														pos = GetControlPosition(cb9, control);
														ctrl9 = cb9.Controls.Add(Type.Missing, control._Id, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
													}
													catch (Exception ee)
													{
														throw new Exception("The built-in control with Id=" + control._Id.ToString() +
															" can not be added to a command bar: " + ee.Message);
													}
												}
											}
											catch (Exception ex)
											{
												DoError(ex);
											}
										}
									}
								}
							}
							// Only a found or newly added control is bound. The module and
							// ControlObj are set before SetProperties, which receives the add-in's
							// registry key and the forceUpdate flag.
							if (ctrl9 != null)
							{
								control.AddinModule = this;
								control.ControlObj = ctrl9;
								control.SetProperties(GetRegKey(applicationType, progID), forceUpdate);
							}
						}
						else
						{
							// For an untyped description with an Id of 1 or less, any control
							// under the tag is deleted together with its record, and nothing is
							// added in its place.
							ctrl9 = FindControlObj(Type.Missing, control._ControlTag) as mso9.CommandBarControl;
							if (ctrl9 != null)
							{
								RegistryKey subKey = null;
								try
								{
									subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
									if (subKey != null)
									{
										subKey.DeleteSubKey(control._ControlTag, false);
										subKey.Close();
									}
								}
								catch
								{
									if (subKey != null)
										subKey.Close();
								}
								ctrl9.Delete(false);
								ctrl9 = null;
							}
						}
					}
					finally
					{
						// The finally only drops the local reference to the Office control;
						// exceptions still travel to the outer catch.
						ctrl9 = null;
					}

					return;
				}

				switch ((MsoControlType)control._ControlType)
				{
					// Custom controls are handled only when ControlAdapterClass is set and the
					// advanced control's Control exists. Placing one on a built-in bar throws
					// before the inner try, so DoError receives it through the outer catch, while
					// failures of UpdateControlObj are ignored.
					case MsoControlType.msoControlCustom:
						if (ControlAdapterClass != null)
						{
							if ((control as OBDELIXCommandBarAdvancedControl).Control != null)
							{ if (commandBar.BuiltIn)
								throw new ApplicationException("The OBDELIXCommandBarAdvancedControl cannot be placed into the built-in commandbar.");
								
								try
								{
									control.UpdateControlObj(this);
								}
								catch
								{
								}
							}
						}
						break;
					// Buttons follow the same find, replace, registry-check and add sequence as
					// untyped controls, but every search also matches the control type. The Add
					// call chooses between a built-in and a custom button according to the Id.
					case MsoControlType.msoControlButton:
						{
							mso9.CommandBarControl ctrl9 = null;
							try
							{
								int pos = 0;
								mso9.CommandBar cb9old = null;
								// Lookup by type and tag, first in the target bar and then without
								// a bar.
								ctrl9 = FindControlObj(cb9, control._ControlType, control._ControlTag) as mso9.CommandBarControl;
								if (ctrl9 == null)
									ctrl9 = FindControlObj(control._ControlType, control._ControlTag) as mso9.CommandBarControl;
								if (ctrl9 != null)
								{
									RegistryKey subKey = null;
									if (control._Id != ctrl9.Id)
									{
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
											if (subKey != null)
											{
												subKey.DeleteSubKey(control._ControlTag, false);
												subKey.Close();
											}
										}
										catch
										{
											if (subKey != null)
												subKey.Close();
										}

										cb9old = ctrl9.Parent;
										pos = ctrl9.Index;
										ctrl9.Delete(false);
										ctrl9 = null;
									}
									else if (applicationType == OBDELIXOfficeHostApp.ohaPublisher)
									{
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls\\" + control._ControlTag);
											if (subKey != null)
											{
												if ((int)subKey.GetValue("InPublisherPresent", 1) == 0)
												{
													ctrl9.Delete(false);
													ctrl9 = null;
												}
												subKey.Close();
											}
										}
										catch
										{
											if (subKey != null)
												subKey.Close();
										}
									}
								}
								if (ctrl9 == null)
								{
									bool deleted = false;

									if (checkRegistry)
									{
										RegistryKey subKey = null;
										RegistryKey subKeyControl = null;
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
											if (subKey != null)
											{
												subKeyControl = subKey.OpenSubKey(control._ControlTag, false);
												if (subKeyControl != null)
												{
													deleted = true;
													if ((applicationType == OBDELIXOfficeHostApp.ohaPublisher)
														&& ((int)subKeyControl.GetValue("InPublisherPresent", 1) == 1))
													{
														deleted = false;
													}
													subKeyControl.Close();
													subKeyControl = null;
												}
												subKey.Close();
											}
										}
										catch
										{
											if (subKeyControl != null)
												subKeyControl.Close();
											if (subKey != null)
												subKey.Close();
										}
									}

									if (!deleted)
									{
										if (cb9old != null && (pos != 0))
										{
											try
											{
												if (cb9old.Controls != null)
												{
													try
													{
														// Example: an _Id of 5 calls Add(Missing, 5, ...)
														// for a built-in control, while an _Id of 1 calls
														// Add(type, Missing, ...) and creates a custom
														// control of the description's type.
														ctrl9 = cb9old.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
															control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
													}
													catch (Exception ee)
													{
														// The message names the Id for built-in controls and
														// the tag for custom ones, since that is what
														// identifies the control in each case.
														if (control._Id > 1)
															throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																" can not be added to a command bar: " + ee.Message);
														else
															throw new Exception("The control with ControlTag=" + control._ControlTag +
																" can not be added to a command bar: " + ee.Message);
													}
												}
											}
											catch (Exception ex)
											{
												DoError(ex);
											}
										}
										else
										{
											pos = 0;
											if (commandBarPopup != null)
											{
												try
												{
													mso9.CommandBarPopup parentPopup = commandBarPopup.ControlObj as mso9.CommandBarPopup;
													if (parentPopup.Controls != null)
													{
														try
														{
															pos = GetControlPosition(parentPopup.CommandBar, control);
															ctrl9 = parentPopup.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
																control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
														}
														catch (Exception er)
														{
															if (control._Id > 1)
																throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																	" can not be added to a popup: " + er.Message);
															else
																throw new Exception("The control with ControlTag=" + control._ControlTag +
																	" can not be added to a popup: " + er.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
											else
											{
												try
												{
													if (cb9.Controls != null)
													{
														try
														{
															pos = GetControlPosition(cb9, control);
															ctrl9 = cb9.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
																control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
														}
														catch (Exception ee)
														{
															if (control._Id > 1)
																throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																	" can not be added to a command bar: " + ee.Message);
															else
																throw new Exception("The control with ControlTag=" + control._ControlTag +
																	" can not be added to a command bar: " + ee.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
										}
									}
								}
								if (ctrl9 != null)
								{
									// An Id can name a built-in control that is not a button; such
									// a control is deleted again and the exception reaches
									// DoError, leaving the description unbound.
									if (!(ctrl9 is mso9.CommandBarButton))
									{
										ctrl9.Delete(false);
										throw new Exception("The control with Id=" + control._Id.ToString() +
											" is not a CommandBarButton object. Use the OBDELIXCommandBarControl component to add this control to a command bar.");
									}

									control.AddinModule = this;
									control.ControlObj = ctrl9;
									control.SetProperties(GetRegKey(applicationType, progID), forceUpdate);
								}
							}
							finally
							{
								ctrl9 = null;
							}
						}
						break;
					// Edit boxes, dropdowns and combo boxes share one path matching the button
					// path except for the type check after adding.
					case MsoControlType.msoControlEdit:
					case MsoControlType.msoControlDropdown:
					case MsoControlType.msoControlComboBox:
						{
							mso9.CommandBarControl ctrl9 = null;
							try
							{
								int pos = 0;
								mso9.CommandBar cb9old = null;
								ctrl9 = FindControlObj(cb9, control._ControlType, control._ControlTag) as mso9.CommandBarControl;
								if (ctrl9 == null)
									ctrl9 = FindControlObj(control._ControlType, control._ControlTag) as mso9.CommandBarControl;
								if (ctrl9 != null)
								{
									RegistryKey subKey = null;
									if (control._Id != ctrl9.Id)
									{
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
											if (subKey != null)
											{
												subKey.DeleteSubKey(control._ControlTag, false);
												subKey.Close();
											}
										}
										catch
										{
											if (subKey != null)
												subKey.Close();
										}

										cb9old = ctrl9.Parent;
										pos = ctrl9.Index;
										ctrl9.Delete(false);
										ctrl9 = null;
									}
									else if (applicationType == OBDELIXOfficeHostApp.ohaPublisher)
									{
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls\\" + control._ControlTag);
											if (subKey != null)
											{
												if ((int)subKey.GetValue("InPublisherPresent", 1) == 0)
												{
													ctrl9.Delete(false);
													ctrl9 = null;
												}
												subKey.Close();
											}
										}
										catch
										{
											if (subKey != null)
												subKey.Close();
										}
									}
								}
								if (ctrl9 == null)
								{
									bool deleted = false;

									if (checkRegistry)
									{
										RegistryKey subKey = null;
										RegistryKey subKeyControl = null;
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
											if (subKey != null)
											{
												subKeyControl = subKey.OpenSubKey(control._ControlTag, false);
												if (subKeyControl != null)
												{
													deleted = true;
													if ((applicationType == OBDELIXOfficeHostApp.ohaPublisher)
														&& ((int)subKeyControl.GetValue("InPublisherPresent", 1) == 1))
													{
														deleted = false;
													}
													subKeyControl.Close();
													subKeyControl = null;
												}
												subKey.Close();
											}
										}
										catch
										{
											if (subKeyControl != null)
												subKeyControl.Close();
											if (subKey != null)
												subKey.Close();
										}
									}

									if (!deleted)
									{
										if (cb9old != null && (pos != 0))
										{
											try
											{
												if (cb9old.Controls != null)
												{
													try
													{
														ctrl9 = cb9old.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
															control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
													}
													catch (Exception ee)
													{
														if (control._Id > 1)
															throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																" can not be added to a command bar: " + ee.Message);
														else
															throw new Exception("The control with ControlTag=" + control._ControlTag +
																" can not be added to a command bar: " + ee.Message);
													}
												}
											}
											catch (Exception ex)
											{
												DoError(ex);
											}
										}
										else
										{
											pos = 0;
											if (commandBarPopup != null)
											{
												try
												{
													mso9.CommandBarPopup parentPopup = commandBarPopup.ControlObj as mso9.CommandBarPopup;
													if (parentPopup.Controls != null)
													{
														try
														{
															pos = GetControlPosition(parentPopup.CommandBar, control);
															ctrl9 = parentPopup.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
																control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
														}
														catch (Exception er)
														{
															if (control._Id > 1)
																throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																	" can not be added to a popup: " + er.Message);
															else
																throw new Exception("The control with ControlTag=" + control._ControlTag +
																	" can not be added to a popup: " + er.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
											else
											{
												try
												{
													if (cb9.Controls != null)
													{
														try
														{
															pos = GetControlPosition(cb9, control);
															ctrl9 = cb9.Controls.Add(control._Id > 1 ? Type.Missing : control._ControlType,
																control._Id > 1 ? control._Id : Type.Missing, control._Parameter, (pos == 0) ? Type.Missing : pos, control.Temporary);
														}
														catch (Exception ee)
														{
															if (control._Id > 1)
																throw new Exception("The built-in control with Id=" + control._Id.ToString() +
																	" can not be added to a command bar: " + ee.Message);
															else
																throw new Exception("The control with ControlTag=" + control._ControlTag +
																	" can not be added to a command bar: " + ee.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
										}
									}
								}
								if (ctrl9 != null)
								{
									// The check accepts only CommandBarComboBox objects for all
									// three types; anything else is deleted again and reported.
									if (!(ctrl9 is mso9.CommandBarComboBox))
									{
										ctrl9.Delete(false);
										throw new Exception("The control with Id=" + control._Id.ToString() +
											" is not a CommandBarComboBox object. Use the OBDELIXCommandBarControl component to add this control to a command bar.");
									}

									control.AddinModule = this;
									control.ControlObj = ctrl9;
									control.SetProperties(GetRegKey(applicationType, progID), forceUpdate);
								}
							}
							finally
							{
								ctrl9 = null;
							}
						}
						break;
					case MsoControlType.msoControlPopup:
						{
							mso9.CommandBarPopup ctrl9 = null;
							try
							{
								OBDELIXCommandBarPopup popup = (control as OBDELIXCommandBarPopup);
								// A popup Id other than 1 names a built-in popup, which is only
								// located, never added. An Id of 1 is a custom popup, matched by
								// tag and added when missing.
								if (popup._Id != 1)
								{
									ctrl9 = FindControlObj(cb9, MsoControlType.msoControlPopup, popup._Id) as mso9.CommandBarPopup;
									if (ctrl9 == null)
										ctrl9 = FindControlObj(MsoControlType.msoControlPopup, popup._Id) as mso9.CommandBarPopup;

									RegistryKey subKey = null;
									RegistryKey subKeyTag = null;
									try
									{
										mso9.CommandBarPopup ctrl = null;
										mso9.CommandBarControl ctrlChild = null;
										// OpenSubKey with write access does not create the
										// Controls key, so when it is absent the stale-record
										// cleanup is skipped.
										subKey = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls", true);
										if (subKey != null)
										{
											subKeyTag = subKey.OpenSubKey(popup._ControlTag, false);
											if (subKeyTag != null)
											{
												// A stored Id that differs from the current one
												// means the tag used to name another popup. Example:
												// a stored 1 against a current 42 removes the
												// record, finds the old custom popup by tag, clears
												// its children and deletes it through DeletePopup. A
												// missing Id value defaults to the current Id, so
												// nothing is cleaned.
												int prevId = (int)subKeyTag.GetValue("Id", popup._Id);
												subKeyTag.Close();
												subKeyTag = null;
												if (prevId != popup._Id)
												{
													subKey.DeleteSubKey(popup._ControlTag, false);
													if (commandBarPopup != null)
													{
														// The old popup is looked up by tag when it was
														// custom (stored Id 1) and by its old Id otherwise.
														// The search starts on the parent popup's bar, or on
														// cb9, and then runs without a bar.
														if (prevId == 1)
															ctrl = FindControlObj((commandBarPopup.ControlObj as mso9.CommandBarPopup).CommandBar, popup._ControlType, popup._ControlTag) as mso9.CommandBarPopup;
														else
															ctrl = FindControlObj((commandBarPopup.ControlObj as mso9.CommandBarPopup).CommandBar, popup._ControlType, prevId) as mso9.CommandBarPopup;
													}
													else
													{
														if (prevId == 1)
															ctrl = FindControlObj(cb9, popup._ControlType, popup._ControlTag) as mso9.CommandBarPopup;
														else
															ctrl = FindControlObj(cb9, popup._ControlType, prevId) as mso9.CommandBarPopup;
													}

													if (ctrl == null)
													{
														if (prevId == 1)
															ctrl = FindControlObj(popup._ControlType, popup._ControlTag) as mso9.CommandBarPopup;
														else
															ctrl = FindControlObj(popup._ControlType, prevId) as mso9.CommandBarPopup;
													}

													// Each child is looked up inside the old popup
													// first, then anywhere. Nested popups with an Id
													// above 1 are matched by Id and all other children
													// by tag. Child popups go through ClearPopup, while
													// other children lose their record and, if found,
													// their Office control.
													foreach (OBDELIXCommandBarControl cntrl in popup.Controls)
													{
														ctrlChild = null;
														if (cntrl is OBDELIXCommandBarPopup && cntrl._Id > 1)
														{
															if (ctrl != null)
																ctrlChild = FindControlObj(ctrl.CommandBar, cntrl._ControlType, cntrl._Id) as mso9.CommandBarControl;
															if (ctrlChild == null)
																ctrlChild = FindControlObj(cntrl._ControlType, cntrl._Id) as mso9.CommandBarControl;
														}
														else
														{
															if (ctrl != null)
																ctrlChild = FindControlObj(ctrl.CommandBar, cntrl._ControlType, cntrl._ControlTag) as mso9.CommandBarControl;
															if (ctrlChild == null)
																ctrlChild = FindControlObj(cntrl._ControlType, cntrl._ControlTag) as mso9.CommandBarControl;
														}

														if (cntrl is OBDELIXCommandBarPopup)
															ClearPopup(subKey, cntrl as OBDELIXCommandBarPopup, ctrlChild as mso9.CommandBarPopup);
														else
														{
															subKey.DeleteSubKey(cntrl._ControlTag, false);
															if (ctrlChild != null)
																ctrlChild.Delete(false);
														}
													}

													// Only an old custom popup is deleted as a whole; an
													// old built-in popup stays after its children are
													// cleared.
													if (ctrl != null && ctrl.Id == 1)
														DeletePopup(ctrl);
												}
											}

											subKey.Close();
										}
									}
									catch
									{
										// Failures during cleanup are swallowed once the keys are
										// closed, so a built-in popup that was located is still
										// bound below.
										if (subKeyTag != null)
											subKeyTag.Close();
										if (subKey != null)
											subKey.Close();
									}
								}
								else
								{
									// A custom popup is searched by tag across all bars, not only
									// the target bar.
									ctrl9 = FindControlObj(MsoControlType.msoControlPopup, popup._ControlTag) as mso9.CommandBarPopup;

									if (ctrl9 != null && applicationType == OBDELIXOfficeHostApp.ohaPublisher)
									{
										RegistryKey subKey = null;
										try
										{
											subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls\\" + control._ControlTag);
											if (subKey != null)
											{
												// With InPublisherPresent at 0,
												// DeletePopupInPublisher is called with the
												// description and the Office popup before the popup
												// itself is deleted.
												if ((int)subKey.GetValue("InPublisherPresent", 1) == 0)
												{
													DeletePopupInPublisher(popup, ctrl9);
													ctrl9.Delete(false);
													ctrl9 = null;
												}
												subKey.Close();
											}
										}
										catch
										{
											if (subKey != null)
												subKey.Close();
										}
									}

									if (ctrl9 == null)
									{
										bool deleted = false;

										if (checkRegistry)
										{
											RegistryKey subKey = null;
											RegistryKey subKeyControl = null;
											try
											{
												subKey = Registry.CurrentUser.CreateSubKey(GetRegKey(this.applicationType, this.progID) + "\\Controls");
												if (subKey != null)
												{
													subKeyControl = subKey.OpenSubKey(control._ControlTag, false);
													if (subKeyControl != null)
													{
														// Unlike other types, a popup record counts as
														// deleted only when its stored Id equals the current
														// one, and a record without an Id reads as -1 so it
														// never counts. Example: stored 1 with current 1
														// skips the add, unless Publisher's flag is 1, while
														// stored 42 gets added.
														int prevId = (int)subKeyControl.GetValue("Id", -1);
														if (prevId == popup._Id)
														{
															deleted = true;
															if ((applicationType == OBDELIXOfficeHostApp.ohaPublisher)
																&& ((int)subKeyControl.GetValue("InPublisherPresent", 1) == 1))
															{
																deleted = false;
															}
														}
														subKeyControl.Close();
														subKeyControl = null;
													}
													subKey.Close();
												}
											}
											catch
											{
												if (subKeyControl != null)
													subKeyControl.Close();
												if (subKey != null)
													subKey.Close();
											}
										}

										if (!deleted)
										{
											int pos = 0;

											if (commandBarPopup != null)
											{
												try
												{
													mso9.CommandBarPopup parentPopup = commandBarPopup.ControlObj as mso9.CommandBarPopup;
													if (parentPopup.Controls != null)
													{
														try
														{
															pos = GetControlPosition(parentPopup.CommandBar, popup);
															// The popup is always added as msoControlPopup with
															// no Id, so it is a custom popup. The as cast yields
															// null if Office returns anything else.
															ctrl9 = parentPopup.Controls.Add(
																MsoControlType.msoControlPopup,
																Type.Missing, control._Parameter,
																(pos == 0) ? Type.Missing : pos,
																control.Temporary) as mso9.CommandBarPopup;
														}
														catch (Exception er)
														{
															throw new Exception("The control with ControlTag=" + control._ControlTag +
																" can not be added to a popup: " + er.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
											else
											{
												try
												{
													if (cb9.Controls != null)
													{
														try
														{
															pos = GetControlPosition(cb9, popup);
															ctrl9 = cb9.Controls.Add(
																MsoControlType.msoControlPopup,
																Type.Missing, control._Parameter,
																(pos == 0) ? Type.Missing : pos,
																control.Temporary) as mso9.CommandBarPopup;
														}
														catch (Exception ee)
														{
															throw new Exception("The control with ControlTag=" + control._ControlTag +
																" can not be added to a command bar: " + ee.Message);
														}
													}
												}
												catch (Exception ex)
												{
													DoError(ex);
												}
											}
										}
									}
								}

								// ControlObj is set before the children are processed because each
								// child's placement reads its parent's ControlObj through
								// commandBarPopup.
								if (ctrl9 != null)
								{
									control.AddinModule = this;
									control.ControlObj = ctrl9;

									RegistryKey subKey = null;
									RegistryKey subKeyTag = null;
									try
									{
										// This repeats the stale-record cleanup for the bound
										// popup. Here the old popup is located by its stored Id
										// only, and only its children are removed, never the old
										// popup itself.
										subKey = Registry.CurrentUser.OpenSubKey(GetRegKey(applicationType, progID) + "\\Controls", true);
										if (subKey != null)
										{
											subKeyTag = subKey.OpenSubKey(popup._ControlTag, false);
											if (subKeyTag != null)
											{
												int prevId = (int)subKeyTag.GetValue("Id", popup._Id);
												subKeyTag.Close();
												subKeyTag = null;
												if (prevId != popup._Id)
												{
													subKey.DeleteSubKey(popup._ControlTag, false);
													mso9.CommandBarPopup ctrl = null;
													mso9.CommandBarControl ctrlChild = null;

													if (commandBarPopup != null)
														ctrl = FindControlObj((commandBarPopup.ControlObj as mso9.CommandBarPopup).CommandBar, control._ControlType, prevId) as mso9.CommandBarPopup;
													else
														ctrl = FindControlObj(cb9, control._ControlType, prevId) as mso9.CommandBarPopup;

													if (ctrl == null)
														ctrl = FindControlObj(control._ControlType, prevId) as mso9.CommandBarPopup;

													foreach (OBDELIXCommandBarControl cntrl in popup.Controls)
													{
														ctrlChild = null;
														if (cntrl is OBDELIXCommandBarPopup && cntrl._Id > 1)
														{
															if (ctrl != null)
																ctrlChild = FindControlObj(ctrl.CommandBar, cntrl._ControlType, cntrl._Id) as mso9.CommandBarControl;
															if (ctrlChild == null)
																ctrlChild = FindControlObj(cntrl._ControlType, cntrl._Id) as mso9.CommandBarControl;
														}
														else
														{
															if (ctrl != null)
																ctrlChild = FindControlObj(ctrl.CommandBar, cntrl._ControlType, cntrl._ControlTag) as mso9.CommandBarControl;
															if (ctrlChild == null)
																ctrlChild = FindControlObj(cntrl._ControlType, cntrl._ControlTag) as mso9.CommandBarControl;
														}

														if (cntrl is OBDELIXCommandBarPopup)
															ClearPopup(subKey, cntrl as OBDELIXCommandBarPopup, ctrlChild as mso9.CommandBarPopup);
														else
														{
															subKey.DeleteSubKey(cntrl._ControlTag, false);
															if (ctrlChild != null)
																ctrlChild.Delete(false);
														}
													}
												}
											}
											subKey.Close();
										}
									}
									catch
									{
										if (subKeyTag != null)
											subKeyTag.Close();
										if (subKey != null)
											subKey.Close();
									}

									// Properties are applied after cleanup and before the
									// children. Each child then goes through this same method with
									// this popup as its parent, so nested popups are handled by
									// recursion.
									popup.SetProperties(GetRegKey(applicationType, progID), forceUpdate);

									for (int i = 0; i < popup.Controls.Count; i++)
										InternalAddControl(popup.Controls[i], commandBar, popup, checkRegistry, forceUpdate);
								}
							}
							finally
							{
								ctrl9 = null;
							}
						}
						break;
					default:
						// Any other control type is rejected; the outer catch passes this
						// exception to DoError.
						throw new Exception(string.Format("Can't create a control. The {0} type control does not supported.", control._ControlType.ToString()));
				}
			}
			catch (Exception ex)
			{ DoError(ex); }
			finally
			{ cb9 = null; }
		}
    }
	#endregion
}
