/*
 * Draws the info screen: an app name, version and contact block plus a button that opens a
 * full-screen window showing a long privacy statement. Show draws the page on each call and sets
 * the active flag when the button is pressed. While active is set, it also opens a GUILayout
 * window whose content comes from ShowDatenschutz, and that window's OK button clears the flag
 * again. The window's black background texture is made once by MakeTex and kept on the shared Gui
 * style.
 */
using System;
using UnityEngine;

public class Info : DentalConsultDialog
{
	/// <summary>
	/// True while the privacy window is open; the page button sets it and the window's OK button
	/// clears it.
	/// </summary>
	private bool active;
	/// <summary>
	/// Scroll offset of the privacy text; it must be kept between frames because BeginScrollView
	/// returns the updated offset that has to be passed back on the next draw.
	/// </summary>
	public Vector2 scrollPosition;

	/// <summary>
	/// First part of the German privacy statement, a verbatim string, so its line breaks and tabs
	/// show as written. The b and size=24 tags are Unity rich-text markup for bold section
	/// headings; they render only when the label style has rich text turned on.
	/// </summary>
	string dsvText = @"<b><size= 24>1. Datenschutzorganisation und Zuweisung von Verantwortlichkeiten im Datenschutz</size></b>

Der Geschäftsbereich VALVIVEX Dentalsysteme GmbH erachtet den verantwortungsvollen Umgang und die Achtung des Schutzes personenbezogener Daten als obersten Grundsatz. Die VALVIVEX Dentalsysteme GmbH sichert stets die genaue Einhaltung aller relevanten Gesetze bei der Speicherung, und Verarbeitung der personenbezogenen Daten.

VALVIVEX SE hat ein zentrales Datenschutzmanagement eingeführt, das innerhalb aller VALVIVEX-Unternehmen ein einheitliches und hohes Niveau für den Schutz personenbezogener Daten gewährleistet und die Einhaltung der entsprechenden Datenschutzgesetze sicherstellt.

Mit dieser Datenschutzerklärung erfüllen wir unsere Informationspflichten und stellen Ihnen Informationen über den Umgang mit Daten bei der VALVIVEX zur Verfügung. Diese Datenschutzerklärung bezieht sich auf die VISODENT APP.

Die aktuellste Version dieser Datenschutzerklärung finden Sie immer im Benutzerhandbuch von Z1 / Z1.PRO sowie in der VISODENT APP selbst.

Die Datenschutzerklärung für die <b>Internetpräsenz</b> können folgenden Internetseiten entnommen werden:

https://www.dental-vendor.example/Datenschutz.php

<b><size= 24>2. VISODENT APP</size></b>

Die VISODENT APP unterstützt Praxen bei der strukturierten Dokumentation in der Praxisverwaltung. Die VISODENT APP verwendet das Benutzerrechte-Konzept von Z1 / Z1.PRO. Der Zugriff auf die Software ist somit nur berechtigten Personen gestattet.
Das Konzept regelt neben dem Zugriff auf das Produkt selbst
auch den Zugriff auf bestimmte Module.

<b><size= 24>3. Verarbeitung von personenbezogenen Daten durch VALVIVEX</size></b>

Personenbezogene Daten sind Einzelangaben über persönliche oder sachliche Verhältnisse einer bestimmten oder bestimmbaren natürlichen Person.

Bei der Verwendung der angebotenen Produkte / Dienste werden folgende Arten von Daten auf den VALVIVEX Servern gespeichert:

<b> o Vertrags- und Registrierungsdaten
 o Daten zum technischen Betrieb</b>

Wir verpflichten uns gemäß Datenschutzgesetz, sämtliche Vertragsdaten, sämtliche Protokolldaten und sämtliche Daten zum technischen Betrieb nach Kündigung Ihres Vertrages zu löschen.

Hierbei sind wir jedoch gesetzlich verpflichtet, Handels- und Steuerrechtliche Aufbewahrungsfristen zu beachten, die über die Dauer des Vertragsverhältnisses hinausgehen können. Daten zum technischen Betrieb werden nur so lange vorgehalten, wie es technisch notwendig ist, spätestens jedoch nach Kündigung Ihres Vertrages gelöscht.

<b><size= 24>3.1 Vertrags- und Registrierungsdaten</size></b>

Vertrags- und Registrierungsdaten dienen der Zuordnung und Betreuung eines zwischen der Praxis und VALVIVEX Dentalsysteme GmbH geschlossenen Vertragsverhältnisses. Zu diesen Daten gehören:

 - Praxisdaten
	o Praxisname
	o Praxistyp
	o Praxis-Adresse
	o Telefonnummer
	o Faxnummer (privat)
	o Faxnummer (geschäftlich)
	o Vertragszahnarzt-Nr. (KZV Nummer)
	o KZV Gebiet


- Arztdaten
	o Anrede / Titel
	o Vorname / Nachname
	o Namenszusatz
	o Vertragszahnarzt-Nr. (KZV Nummer)
	o KZV Gebiet

Des Weiteren optional hinzugefügt werden können:

- Geschlecht
- Geburtsdatum
- Land
- Telefon (privat)
- Telefon (mobil)
- Bankdaten (Einzugsermächtigung)
- E-Mail-Adresse
- Namen und Positionen von Ansprechpartnern
- Postfachadresse (sofern vorhanden)

Im Rahmen der Vertrags- und Geschäftsbeziehung bekannt gewordene personenbezogene Daten werden von der VALVIVEX Dentalsysteme GmbH nur gespeichert und verarbeitet, soweit dies zur Durchführung des Vertrages, insbesondere zur Auftragsabwicklung und Kundenbetreuung, notwendig ist.

Nur bei vorliegender Einwilligung können diese Daten auch für produktbezogene Umfragen und Marketingzwecke genutzt werden.

Die Weitergabe, der Verkauf oder sonstige Übermittlung personenbezogener Daten an Dritte erfolgt nicht, es sei denn, dass dies zum Zwecke der Vertragsabwicklung erforderlich ist oder eine ausdrückliche Einwilligung vorliegt. Es kann beispielsweise erforderlich sein, dass die VALVIVEX Dentalsysteme GmbH Anschrift und Bestelldaten bei Produktbestellung an Vertriebs- und Servicepartner weitergeben sowie die Anschrift an externe Produktionsfirmen zur Erstellung und dem Versand der Update-Datenträger.

Die Vertragsdaten werden auf dem VALVIVEX Server in Deutschland gespeichert.

Sie haben das Recht auf Auskunft über Ihre gespeicherten Daten, auf Berichtigung, Sperrung oder Löschung dieser Daten.

<b><size= 24>3.2 Daten zum technischen Betrieb</size></b>

Daten zum technischen Betrieb werden benötigt, um die in einem Vertrag zugesicherten Leistungen bereitstellen zu können. Die VALVIVEX erhebt Daten zum technischen Betrieb nur zu diesem Zweck und überprüft regelmäßig, dass nur die Daten erhoben, gespeichert und verarbeitet werden, die notwendig sind, den technischen Betrieb ihrer Produkt-/Dienstleistungen bereitzustellen und zu verbessern.

Die Erhebung der Daten auf dem System der Praxis erfolgt nur, wenn Sie uns eine Einwilligung dafür erteilen.
<b>VALVIVEX LIFE: </b>
 o Verbindungsdaten des Leistungserbringers (Verkehrsdaten)

Die Daten zum technischen Betrieb werden auf den Servern der VALVIVEX in Deutschland gespeichert. Daten, die während der Nutzung der Onlinedienste erhoben werden, werden innerhalb von maximal 180 Tagen gelöscht.

IP-Adressen werden in der Regel nicht gespeichert. Die Speicherung erfolgt nur, wenn Sie unsere Online Updates nutzen – hier wird aus Sicherheitsgründen die öffentliche IP-Adresse des Praxis-Internet-Routers überprüft.

<b><size=24>4. Verarbeitung von personenbezogenen Daten in der VISODENT APP und in Z1 / Z1.PRO auf dem Server Ihrer Praxis </size></b>

 - Stammdaten der Praxis und der Praxismitarbeiter
 - Patientendaten
	o Stammdaten
	o Sensible Daten

Diese Daten werden in der Datenbank auf dem Server Ihrer Praxis gespeichert und in der Client-Software verarbeitet.

<b><size= 24>4.1 Stammdaten der Praxis und der Praxismitarbeiter </size></b>

Die Speicherung von Stammdaten Ihrer Praxis ist insoweit notwendig, als dass diese für die Einhaltung gesetzlicher Vorschriften und zur korrekten Nutzung bestimmter Module/Verträge benötigt werden. Zu den Stammdaten der Praxis und Praxismitarbeiter gehören Daten wie:
 - Praxisname
 - Praxistyp
 - VALVIVEX Life Client Nr.
 - Benutzerkürzel
 - Passwörter

<b><size= 24>4.2 Patientendaten</size></b>

Zur Speicherung, Nutzung und Verarbeitung von Patientendaten bedarf es einer regelmäßigen Zustimmung des Betroffenen oder einer gesetzlichen Bestimmung, die dies gestattet. Die Daten werden nicht automatisch generiert, sondern durch die Zahnarztpraxis, bzw. die dort tätigen Personen und die Patienten in der VISODENT APP erfasst.

<b>Sensible Daten:</b> Gesundheitsinformationen zählen zu den besonderen Arten personenbezogener Daten und sind als solche durch den Datenschutz besonders geschützt.

Die Aufnahme der Daten in die Patientenakte ergibt sich aus der gesetzlichen Verpflichtung des Behandelnden, sämtliche aus fachlicher Sicht für die derzeitige und künftige Behandlung wesentlichen Maßnahmen und deren Ergebnisse aufzuzeichnen (Dokumentationspflicht).

Hierzu gehören Daten wie
 - Diagnosen
 - Untersuchungen
 - Untersuchungsergebnisse
 - Befunde
 - Therapien und ihre Wirkungen
 - Einwilligungen und Aufklärungen
 - Anamnesen
 - Versicherungen und Vorsorge
 - Behandlungswünsche

Berichtigungen und Änderungen von Eintragungen in der Patientenakte sind möglich. Der ursprüngliche Inhalt kann bei Bedarf eingesehen werden. Löschungen können, unter Berücksichtigung der gesetzlichen Aufbewahrungsfristen erfolgen. Ein Export der Daten in einem gängigen maschinenlesbaren Format ist möglich und kann dem Patienten auf Verlangen ausgehändigt werden. Die Verfahren und Funktionen werden in der Gebrauchsanweisung von Z1 / Z1.PRO beschrieben.

<b><size= 24>4.3 Verarbeitung von Praxisdaten und besonderen Arten personenbezogener Daten |Patientendaten in integrierten Modulen</size></b>

Integrierte Module werden zusammen mit Z1 / Z1.PRO standardmäßig installiert, interagieren mit diesem und verarbeiten im Funktionskontext personenbezogene Daten.

<b>Integrierte Module: </b>
 <b>o VALVIVEX ASSIST </b>
Der VALVIVEX Assist selbst speichert keine Patientendaten dauerhaft auf der Festplatte. Zur Laufzeit werden personenbezogene Daten in einer Memory-DB im Hauptspeicher der lokalen Instanz gespeichert. Wird der Prozess beendet, werden alle Daten im Hauptspeicher automatisch gelöscht.

 <b>o VALVIVEX LIFE Client </b>
Der VALVIVEX LIFE Client stellt die sichere Kommunikation zwischen dem Praxissystem und der VALVIVEX LIFE Plattform sicher. Er speichert Daten temporär, um sie seriell zu übertragen. Dies geschieht sowohl beim Empfang von Daten aus der VALVIVEX LIFE Plattform, als auch beim Senden in die Plattform. Nach erfolgreichem Versand werden die Daten umgehend gelöscht.

<b><size= 24>5. Datenübermittlung </size></b>

Die VISODENT APP übermittelt Daten elektronisch einwilligungsbasierter Grundlage nur nach Interaktion durch den Patienten bzw. den Anwender oder – entsprechend deren Zustimmung – automatisiert.

<b><size= 24>6. Verpflichtung auf Vertraulichkeit, Datenschutzschulungen </size></b>

Patientendaten, insbesondere die Gesundheitsdaten, unterliegen neben den Sicherheitsanforderungen der Datenschutzgesetze (DS-GVO und BDSG neu), zusätzlich strengen Auflagen aus dem Strafgesetzbuch (StGB) sowie den Sozialgesetzbüchern (SGB) und werden von der VALVIVEX besonders sensibel behandelt.

Wir beschränken den Zugriff auf Vertragsdaten, Protokolldaten und Daten zum technischen Betrieb auf Mitarbeiter und Auftragnehmer der VALVIVEX, für die diese Informationen zwingend erforderlich sind, um die Leistungen aus unserem Vertrag zu erbringen. Diese Personen sind an die Einhaltung dieser Datenschutzerklärung und an Vertraulichkeitsverpflichtungen (DSGVO, §203 StGB) verpflichtend gebunden. Die Verletzung dieser Vertraulichkeitsverpflichtungen kann mit Kündigung und Strafverfolgung geahndet werden.

Die Mitarbeiter werden regelmäßig auf Datenschutz geschult.


<b><size= 24>7. Sicherheitsmaßnahmen / Vermeidung von Risiken </size></b>

Die VALVIVEX trifft alle notwendigen technischen und organisatorischen Sicherheitsmaßnahmen, um Ihre personenbezogenen Daten sowie Ihrer Kundendaten (Patientendaten) vor unerlaubtem Zugriff, unerlaubten Änderungen, Offenlegung, Verlust, Vernichtung und sonstigen Missbrauch zu schützen. Hierzu gehören interne Prüfungen unserer Vorgehensweise bei der Datenerhebung, -speicherung und -verarbeitung, weiterhin Sicherheitsmaßnahmen zum Schutz vor unberechtigtem Zugriff auf Systeme, auf denen wir Vertragsdaten oder Daten zum technischen Betrieb speichern.

<b><size= 24>8. Technische und organisatorische Maßnahmen </size></b>

Um die Datensicherheit zu gewährleisten überprüft die VALVIVEX regelmäßig
den Stand der Technik. Hierzu werden unter anderem typische Schadenszenarien
ermittelt und anschließend der Schutzbedarf für einzelne personenbezogene
Daten abgeleitet und in Schadenskategorien eingeteilt. Zudem
wird eine Risikobewertung durchgeführt.
Weiterhin dienen differenzierte Penetrationstest zur regelmäßigen Überprüfung,
Bewertung und Evaluierung der Wirksamkeit dieser technischen
und organisatorischen Maßnahmen zur Gewährleistung der Sicherheit der
Verarbeitung.

	Zur Umsetzung geeigneter technischer und organisatorischer Maß-
	nahmen werden folgende Grundsätze normiert:

	<b> o Backup / Datensicherung (Praxis)
</b>	Zur Vorbeugung der Datenverluste können die Daten regelmäßig
	 gesichert werden (Backup des ZIS und der Zusatzprodukte)

	<b> o Privacy by design</b>
	Die VALVIVEX achtet darauf, dass Datenschutz und Datensicherheit
	bereits in der Planung und Entwicklung von IT-Systemen berücksichtigt
	werden. Somit wird dem Umstand vorgebeugt, dass die
	Vorgaben des Datenschutzes und der Datensicherheit erst nach
	dem Bereitstellen von IT-Systemen durch teure und zeitaufwendige
	Zusatzprogrammierungen umgesetzt werden müssen.
	Bereits bei der Herstellung werden Möglichkeiten wie Deaktivierung
	von Funktionalitäten, Authentifizierung oder Verschlüsselungen
	berücksichtigt.

	<b> o Privacy by default</b>
	Weiterhin sind die Produkte der VALVIVEX im Auslieferungszustand
	bereits datenschutzfreundlich voreingestellt, so dass nur die
	personenbezogenen Daten verarbeitet werden, die für den verfolgten
	Zweck erforderlich sind.

	<b> o Kommunikation per E-Mail (Praxis / VALVIVEX)</b>
	Sollten Sie mit der VALVIVEX per E-Mail in Kontakt treten wollen,
	weisen wir darauf hin, dass die Vertraulichkeit der übermittelten
	Informationen nicht gewährleistet ist. Der Inhalt von E-Mails
	kann von Dritten eingesehen werden. Wir empfehlen Ihnen daher,
	uns vertrauliche Informationen ausschließlich über den
	Postweg zukommen zu lassen.

	<b> o Fernwartung</b>
	In Ausnahmefällen kann es vorkommen, dass Mitarbeiter oder
	Auftragnehmer der VALVIVEX auf Patienten- und Kundendaten und
	somit evtl. auch auf ihre Praxisdaten zurückgreifen müssen.
	Hierzu gibt es zentrale Regelungen der VALVIVEX.
		 - Die Fernwartungs-Zugänge bleiben geschlossen und
		werden nur durch Kunden frei geschaltet.
		 - Passwörter zu Kundensystemen werden nur für die
		Fernwartung erteilt.
		 - Besondere Tätigkeiten werden durch das 4-Augenprinzip
		über qualifizierte Personen abgesichert
		 - Wir verwenden Fernwartungsmedien, bei welchen
		der Kunde aktiv den Zugang freigeben muss und die
		Aktivitäten mitverfolgen kann.
		 - Die Dokumentation des Fernwartungszugriffes erfolgt
		im CRM System. Dokumentiert werden: Ausführender
		Mitarbeiter, Zeitpunkt (Datum/Uhrzeit),
		Dauer, Zielsystem, das Fernwartungsmedium, kurze
		Beschreibung der Tätigkeit. Bei kritischen Tätigkeiten
		werden auch die nach dem als 4-Augenprinzip
		herangezogenen Mitarbeiter erfasst.
		 - Die Aufzeichnung der Sitzungen ist verboten.

<b><size= 24>9. Rechte der Betroffenen </size></b>


<b>Personenbezogene Daten des Zahnarztes und der Praxismitarbeiter</b>
Sie haben das Recht auf Auskunft überzu Ihrer Person gespeicherten Daten
sowie ggf. Rechte auf Berichtigung, Einschränkung der Verarbeitung, Widerspruch,
Sperrung oder Löschung dieser Daten.
Bei der VALVIVEX erteilten Einwilligungen haben Sie das Recht, diese jederzeit
mit der Wirkung für die Zukunft zu widerrufen.
Darüber hinaus haben Sie das Recht, sich bei der für Sie zuständigen Datenschutzaufsichtsbehörde
zu beschweren, wenn Sie der Meinung sind,
dass wir Ihre personenbezogenen Daten nicht richtig verarbeiten.
Wir verpflichten uns, sämtliche Vertragsdaten, sämtliche Protokolldaten
und sämtliche Daten zum technischen Betrieb nach Kündigung Ihres Vertrages
unaufgefordert zu löschen.
Hierbei sind wir jedoch gesetzlich verpflichtet, Handels- und Steuerrechtliche
Aufbewahrungsfristen zu beachten, die über die Dauer des Vertragsverhältnisses
hinausgehen können. Daten zum technischen Betrieb werden
nur so lange vorgehalten, wie es technisch notwendig ist, spätestens
jedoch nach Kündigung Ihres Vertrages gelöscht.


<b>Personenbezogene Daten Ihrer Patienten</b>
Ihre Patienten haben das Recht auf Auskunft über zu ihnen gespeicherten
Daten, Mitnahme dieser Daten (Recht auf Datenportabilität) sowie ggf.
Rechte auf Berichtigung, Einschränkung der Verarbeitung, Widerspruch,
Sperrung oder Löschung dieser Daten
Bei den Löschanfragen sind Sie jedoch gesetzlich verpflichtet, die geltenden
Aufbewahrungsfristen zu beachten.
Bei der Ihnen erteilten Einwilligungen haben Ihre Patienten das Recht,
diese jederzeit mit der Wirkung für die Zukunft zu widerrufen
Darüber hinaus haben sie das Recht, sich bei der für Sie zuständigen Datenschutzaufsichtsbehörde
zu beschweren, wenn Sie der Meinung sind,
dass Sie Ihre personenbezogenen Daten nicht richtig verarbeiten.


<b><size= 24>10. Durchsetzung </size></b>

Die VALVIVEX überprüft regelmäßig und durchgängig die Einhaltung dieser Datenschutzbestimmungen.
Erhält die VALVIVEX formale Beschwerdeschriften,
wird sie mit dem Verfasser bezüglich seiner Bedenken Kontakt aufnehmen,
um eventuelle Beschwerden hinsichtlich der Verwendung von persönlichen
Daten zu lösen. Die VALVIVEX verpflichtet sich, dazu kooperativ mit den
entsprechenden Behörden, einschließlich Datenschutzaufsichtsbehörden,
zusammenzuarbeiten";

	/// <summary>
	/// Remainder of the privacy statement; ShowDatenschutz draws it as a second label directly
	/// below the first part.
	/// </summary>
	string dsvText2 = @"
<b><size= 24>11. Änderungen an dieser Datenschutzerklärung </size></b>

Beachten Sie, dass diese Datenschutzerklärung von Zeit zu Zeit ergänzt und
geändert werden kann. Sollten die Änderungen wesentlich sein, werden
wir eine ausführlichere Benachrichtigung ausgeben. Jede Version dieser
Datenschutzbestimmungen ist anhand ihres Datums- und Versionsstandes
in der Fußzeile dieser Datenschutzerklärung (Stand) zu identifizieren. Außerdem archivieren wir alle früheren Versionen dieser Datenschutzbestimmungen
zu Ihrer Einsicht auf Nachfrage beim Datenschutzbeauftragten der
MelviLix Medical Deutschland SE.


<b><size= 24>12. Verantwortlich für die VALVIVEX Dentalsysteme GmbH </size></b>

Herr Max Mustermann
VALVIVEX Dentalsysteme GmbH
Beispielweg 1
12345 Musterstadt

<b><size= 24>Datenschutzbeauftragter</size></b>

Bei Fragen hinsichtlich der Verarbeitung Ihrer personenbezogenen Daten
können Sie sich an den Datenschutzbeauftragten wenden, der im Falle von
Auskunftsersuchen oder Beschwerden Ihnen zur Verfügung steht
Erika Musterfrau
MelviLix Medical SE
Beispielweg 3
D-12345 Musterstadt
datenschutz@dental-vendor.example

<b><size= 24>13. Zuständige Aufsichtsbehörde</size></b>

Für die VALVIVEX Dentalsysteme GmbH ist
Der Landesbeauftragte für den Datenschutz und die Informationsfreiheit
Rheinland-Pfalz
Hintere Bleiche 34
55116 Mainz
als Aufsichtsbehörde zuständig.";

	/// <summary>
	/// Stores the Gui and draws the page inside the inherited scroll area: banner, localized
	/// header, top toolbar, centered contact block, the privacy button, and, when active, the
	/// privacy window. The bottom toolbar is drawn after EndScroll, so it stays outside the
	/// scrolled part.
	/// </summary>
	public void Show(Gui g)
	{
		gui = g;
		BeginScroll();
		
		ShowBanner();
		
		// A new centered copy of the skin's label style is made on each call; it is used only for
		// the contact block.
		GUIStyle labelcontentStyle = new GUIStyle(GUI.skin.GetStyle("label"));
		labelcontentStyle.alignment = TextAnchor.MiddleCenter;
		
		
		GUILayout.Button(Global.GetLStr("navInfo"), Global.headerContentStyle);

		Global.ShowToolbar(Global.tbPos.Top);
		// Builds the contact block from the app name in bold, Global.version and fixed contact
		// lines, separated by newlines.
		GUILayout.Label("\n" + "<b>" + Global.sAppName + "</b>" + "\n" + "Version " + Global.version + "\n" + "\n" + "MelviLix Medical Dentalsysteme GmbH" + "\n" + "Beispielweg 1" + "\n" + "12345 Musterstadt" + "\nGermany\n" +
		                "Telefon: +49 (0)123 4567 0000" + "\n" + "Telefax: +49 (0)123 4567 0001" + "\n" +
		                "info@dental-vendor.example" + "\n" + "www.dental-vendor.example", labelcontentStyle);
		
		 
		GUILayout.Space(20);

		// The 50-pixel spaces on both sides inset the privacy button from the edges of its row.
		GUILayout.BeginHorizontal();
		GUILayout.Space(50);
		
		if (GUILayout.Button("Datenschutzerklärung"))
		{
		active = true;
		}
		GUILayout.Space(50);
		
		GUILayout.EndHorizontal();

		// Sets the vertical scrollbar and its thumb to 2.5 percent of the screen width on the
		// shared skin each frame, e.g. 27 pixels on a 1080-pixel-wide screen; every view using
		// this skin gets these widths.
		g.skin.verticalScrollbar.fixedWidth = Screen.width * 0.025f;
		g.skin.verticalScrollbarThumb.fixedWidth = Screen.width * 0.025f;

		// The window uses ID 0 and a rect that covers the whole screen, and ShowDatenschutz draws
		// its content.
		if (active)
		{
		GUILayout.Window (0, new Rect (0, 0, Screen.width, Screen.height), ShowDatenschutz, "Datenschutzerklärung", gui.datenschutzStyle);
		}

		EndScroll();
		Global.ShowToolbar(Global.tbPos.Bottom);
	}
	
	/// <summary>
	/// Draws the privacy window: the two text parts inside their own scroll view, then a centered
	/// OK button that clears active so the window is no longer drawn. The background check runs on
	/// every draw but builds the texture only on the first one.
	/// </summary>
	private void ShowDatenschutz(int windowID)
	{
		if (gui.datenschutzStyle.normal.background == null)
		{
		// The texture matches the screen size at the time of the first draw and is kept on the
		// style, so later size changes do not replace it.
		gui.datenschutzStyle.normal.background = MakeTex(Screen.width,Screen.height, Color.black);
		}

		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUILayout.Label(dsvText);
		GUILayout.Label(dsvText2);
		GUILayout.EndScrollView();
		GUILayout.Space(20);

		GUILayout.BeginHorizontal();
		GUILayout.Space(50);

		if (GUILayout.Button("OK"))
		{
		active = false;
		}
		GUILayout.Space(50);
		
		GUILayout.EndHorizontal();
		}

	/// <summary>
	/// Returns a width-by-height texture filled with one color: each entry of a Color32 array gets
	/// col, the array is written into a new texture, and Apply uploads it. A 1920 by 1080 screen
	/// gives 2,073,600 pixels. The log line is written on each call.
	/// </summary>
	private Texture2D MakeTex(int width, int height, Color col)
	{
		Debug.Log("MakeTex");
		Color32[] pix = new Color32[width * height];
		for (int i = 0; i < pix.Length; i++)
			pix[i] = col;
		Texture2D result = new Texture2D(width, height);
		result.SetPixels32(pix);
		result.Apply();
		return result;
	}
}
