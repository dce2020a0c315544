<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="de_DE">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>Mit der Auswahl von „Installieren“ stimmen Sie unseren &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Bedingungen &amp; Richtlinien&lt;/a&gt; zu</translation></message>
<message><source>You're almost done</source><translation>Sie sind fast fertig</translation></message>
<message><source>Close</source><translation>Schließen</translation></message>
<message><source>Free and secure calls and messages</source><translation>Kostenlose und sichere Anrufe und Nachrichten</translation></message>
<message><source>Install</source><translation>Installieren</translation></message>
<message><source>Installing...</source><translation>Wird installiert...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>Eine neuere Version dieses Produkts ist bereits installiert.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>Die Installation ist aufgrund eines oder mehrerer Probleme fehlgeschlagen</translation></message>
<message><source>Remove</source><translation>Entfernen</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>Klicken Sie auf "Entfernen", um es zu deinstallieren.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>Dasselbe Lanmeza-Konto auf allen Ihren Geräten</translation></message>
<message><source>Uninstalling...</source><translation>Wird deinstalliert...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza für Desktop</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>Sobald die Installation begonnen hat, können Sie sie nicht mehr anhalten</translation></message>
<message><source>Installation finished!</source><translation>Installation abgeschlossen!</translation></message>
<message><source>Retry</source><translation>Wiederholen</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>Die Installationsdateien konnten nicht heruntergeladen werden. Bitte überprüfen Sie Ihre Internetverbindung und versuchen Sie es erneut</translation></message>
<message><source>Operation Canceled</source><translation>Vorgang abgebrochen</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>Möchten Sie wirklich abbrechen?&#13;&#10;'Ja' - Abbruch der Installation bestätigen.&#13;&#10;'Nein' - Installation nicht abbrechen</translation></message>
<message><source>Cancel</source><translation>Abbrechen</translation></message>
<message><source>Error</source><translation>Fehler</translation></message>
<message><source>Warning</source><translation>Warnung</translation></message>
<message><source>Information</source><translation>Information</translation></message>
<message><source>Abort</source><translation>Abbrechen</translation></message>
<message><source>Ignore</source><translation>Ignorieren</translation></message>
<message><source>Stop</source><translation>Beenden</translation></message>
<message><source>Files In Use</source><translation>Dateien in Verwendung</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>Klicken Sie auf 'Ignorieren', um das Setup fortzusetzen (eventuell ist ein Neustart erforderlich)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>Die folgenden Anwendungen verwenden Dateien, die von diesem Setup aktualisiert werden müssen.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>Klicken Sie auf 'Beenden', um die Anwendung zu schließen.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>Klicken Sie auf 'Abbrechen', um das Setup abzubrechen.</translation></message>
<message><source>OK</source><translation>OK</translation></message>
<message><source>No</source><translation>Nein</translation></message>
<message><source>Yes</source><translation>Ja</translation></message>
<message><source>Update</source><translation>Aktualisieren</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>Lanmeza wird heruntergeladen und auf Ihrem Computer installiert.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>Lanmeza wird auf die neueste Version aktualisiert.</translation></message>
<message><source>Continue</source><translation>Weiter</translation></message>
</context>
</TS>
