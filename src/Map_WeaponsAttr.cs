/*
 * Shows the four stat modifiers of a weapon chosen by number, or blanks them. Show(s) enables the
 * four icon renderers and raises the four text meshes to full alpha. It then picks the WeaponsAttr
 * array for s from 1 to 45 and writes elements 1 to 4 as signed text into atk, def, magic and dex.
 * Hide disables the icons and sets text alpha to 0 without clearing the text, so the last numbers
 * written stay in the meshes while invisible. OnDestroy drops all eight references.
 */
using System;
using UnityEngine;
[Serializable]
public class Map_WeaponsAttr : MonoBehaviour
{
	/// <summary>
	/// Receives element 1 of the selected weapon array; def, magic and dex receive elements 2, 3
	/// and 4.
	/// </summary>
	public tk2dTextMesh atk;

	public tk2dTextMesh def;

	public tk2dTextMesh magic;

	public tk2dTextMesh dex;

	/// <summary>
	/// The four icon renderers are switched together: all on in Show and all off in Hide.
	/// </summary>
	public Renderer atkIconRender;

	public Renderer defIconRender;

	public Renderer magicIconRender;

	public Renderer dexIconRender;

	/// <summary>
	/// Releases every scene reference; Show and Hide dereference all of them, so neither can run
	/// after this.
	/// </summary>
	public virtual void OnDestroy()
	{
		atk = null;
		def = null;
		magic = null;
		dex = null;
		atkIconRender = null;
		defIconRender = null;
		magicIconRender = null;
		dexIconRender = null;
	}

	/// <summary>
	/// Start and Update do nothing; every change here comes from outside calls to Show and Hide.
	/// </summary>
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Hides by disabling icons and zeroing text alpha only, so a later Show needs no extra setup
	/// beyond picking new values.
	/// </summary>
	public virtual void Hide()
	{
		atkIconRender.enabled = false;
		defIconRender.enabled = false;
		magicIconRender.enabled = false;
		dexIconRender.enabled = false;
		// Only the alpha channel is replaced, so each mesh keeps its own RGB colour for when Show
		// restores alpha 1.
		Color color2 = atk.color;
		color2.a = 0f;
		atk.color = color2;
		Color color3 = def.color;
		color3.a = 0f;
		def.color = color3;
		Color color4 = magic.color;
		color4.a = 0f;
		magic.color = color4;
		Color color5 = dex.color;
		color5.a = 0f;
		dex.color = color5;
	}

	/// <summary>
	/// s selects WeaponsAttr.w&lt;s&gt;; callers must pass 1 to 45.
	/// </summary>
	public virtual void Show(int s)
	{
		atkIconRender.enabled = true;
		defIconRender.enabled = true;
		magicIconRender.enabled = true;
		dexIconRender.enabled = true;
		// Starts null and stays null if s is outside 1 to 45, in which case the first read of
		// array[1] below throws.
		int[] array = default(int[]);
		// Visibility is restored before the array is chosen, so the meshes are already opaque even
		// if selecting the array fails.
		Color color2 = atk.color;
		color2.a = 1f;
		atk.color = color2;
		Color color3 = def.color;
		color3.a = 1f;
		def.color = color3;
		Color color4 = magic.color;
		color4.a = 1f;
		magic.color = color4;
		Color color5 = dex.color;
		color5.a = 1f;
		dex.color = color5;
		// Each test maps s straight to the field with the same number, e.g. s 7 selects
		// WeaponsAttr.w7; the values are distinct, so exactly one branch can match.
		if (s == 1)
		{
			array = WeaponsAttr.w1;
		}
		else
		{
			if (s == 2)
			{
				array = WeaponsAttr.w2;
			}
			else
			{
				if (s == 3)
				{
					array = WeaponsAttr.w3;
				}
				else
				{
					if (s == 4)
					{
						array = WeaponsAttr.w4;
					}
					else
					{
						if (s == 5)
						{
							array = WeaponsAttr.w5;
						}
						else
						{
							if (s == 6)
							{
								array = WeaponsAttr.w6;
							}
							else
							{
								if (s == 7)
								{
									array = WeaponsAttr.w7;
								}
								else
								{
									if (s == 8)
									{
										array = WeaponsAttr.w8;
									}
									else
									{
										if (s == 9)
										{
											array = WeaponsAttr.w9;
										}
										else
										{
											if (s == 10)
											{
												array = WeaponsAttr.w10;
											}
											else
											{
												if (s == 11)
												{
													array = WeaponsAttr.w11;
												}
												else
												{
													if (s == 12)
													{
														array = WeaponsAttr.w12;
													}
													else
													{
														if (s == 13)
														{
															array = WeaponsAttr.w13;
														}
														else
														{
															if (s == 14)
															{
																array = WeaponsAttr.w14;
															}
															else
															{
																if (s == 15)
																{
																	array = WeaponsAttr.w15;
																}
																else
																{
																	if (s == 16)
																	{
																		array = WeaponsAttr.w16;
																	}
																	else
																	{
																		if (s == 17)
																		{
																			array = WeaponsAttr.w17;
																		}
																		else
																		{
																			if (s == 18)
																			{
																				array = WeaponsAttr.w18;
																			}
																			else
																			{
																				if (s == 19)
																				{
																					array = WeaponsAttr.w19;
																				}
																				else
																				{
																					if (s == 20)
																					{
																						array = WeaponsAttr.w20;
																					}
																					else
																					{
																						if (s == 21)
																						{
																							array = WeaponsAttr.w21;
																						}
																						else
																						{
																							if (s == 22)
																							{
																								array = WeaponsAttr.w22;
																							}
																							else
																							{
																								if (s == 23)
																								{
																									array = WeaponsAttr.w23;
																								}
																								else
																								{
																									if (s == 24)
																									{
																										array = WeaponsAttr.w24;
																									}
																									else
																									{
																										if (s == 25)
																										{
																											array = WeaponsAttr.w25;
																										}
																										else
																										{
																											if (s == 26)
																											{
																												array = WeaponsAttr.w26;
																											}
																											else
																											{
																												if (s == 27)
																												{
																													array = WeaponsAttr.w27;
																												}
																												else
																												{
																													if (s == 28)
																													{
																														array = WeaponsAttr.w28;
																													}
																													else
																													{
																														if (s == 29)
																														{
																															array = WeaponsAttr.w29;
																														}
																														else
																														{
																															if (s == 30)
																															{
																																array = WeaponsAttr.w30;
																															}
																															else
																															{
																																if (s == 31)
																																{
																																	array = WeaponsAttr.w31;
																																}
																																else
																																{
																																	if (s == 32)
																																	{
																																		array = WeaponsAttr.w32;
																																	}
																																	else
																																	{
																																		if (s == 33)
																																		{
																																			array = WeaponsAttr.w33;
																																		}
																																		else
																																		{
																																			if (s == 34)
																																			{
																																				array = WeaponsAttr.w34;
																																			}
																																			else
																																			{
																																				if (s == 35)
																																				{
																																					array = WeaponsAttr.w35;
																																				}
																																				else
																																				{
																																					if (s == 36)
																																					{
																																						array = WeaponsAttr.w36;
																																					}
																																					else
																																					{
																																						if (s == 37)
																																						{
																																							array = WeaponsAttr.w37;
																																						}
																																						else
																																						{
																																							if (s == 38)
																																							{
																																								array = WeaponsAttr.w38;
																																							}
																																							else
																																							{
																																								if (s == 39)
																																								{
																																									array = WeaponsAttr.w39;
																																								}
																																								else
																																								{
																																									if (s == 40)
																																									{
																																										array = WeaponsAttr.w40;
																																									}
																																									else
																																									{
																																										if (s == 41)
																																										{
																																											array = WeaponsAttr.w41;
																																										}
																																										else
																																										{
																																											if (s == 42)
																																											{
																																												array = WeaponsAttr.w42;
																																											}
																																											else
																																											{
																																												if (s == 43)
																																												{
																																													array = WeaponsAttr.w43;
																																												}
																																												else
																																												{
																																													if (s == 44)
																																													{
																																														array = WeaponsAttr.w44;
																																													}
																																													else
																																													{
																																														// 45 is the highest weapon number handled; there is
																																														// no else branch after it.
																																														if (s == 45)
																																														{
																																															array = WeaponsAttr.w45;
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Element 0 is never read here and the array needs at least five elements. Positive values
		// get a leading "+": 5 shows "+5", 0 shows "0", and -3 shows "-3" because ToString
		// supplies the minus.
		if (array[1] > 0)
		{
			atk.text = "+" + array[1].ToString();
		}
		else
		{
			atk.text = array[1].ToString();
		}
		// Same sign rule for element 2 into def.
		if (array[2] > 0)
		{
			def.text = "+" + array[2].ToString();
		}
		else
		{
			def.text = array[2].ToString();
		}
		// Same sign rule for element 3 into magic.
		if (array[3] > 0)
		{
			magic.text = "+" + array[3].ToString();
		}
		else
		{
			magic.text = array[3].ToString();
		}
		// Same sign rule for element 4 into dex, the last value shown.
		if (array[4] > 0)
		{
			dex.text = "+" + array[4].ToString();
		}
		else
		{
			dex.text = array[4].ToString();
		}
	}

}
