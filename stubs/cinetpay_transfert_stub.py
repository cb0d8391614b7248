#!/usr/bin/env python3
"""Stand-in for the CinetPay transfer API (the mobile-money payout operator), which can't be had here.

It answers the four endpoints that CalnoNiaServices.TransfertsCinetpay.cs calls (pvgDemendetoken, pvgAddContact,
pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY, pvgAddTransfert, pvgSendMoney), with the JSON shapes those methods parse:

  POST /v1/auth/login?lang=fr                      form apikey, password
       -> {"code":0,"message":"OPERATION_SUCCES","data":{"token":"..."}}
  POST /v1/transfer/contact?token=T&lang=fr        form data=[{"prefix","phone","name","surname","email"}]
       -> {"code":0,"message":"OPERATION_SUCCES","data":[[{contact..., "code":0,"status":"success","lot":"..."}]]}
  GET  /v1/transfer/check/balance?token=T&lang=fr
       -> {"code":0,"message":"OPERATION_SUCCES","data":{"amount":"...","inUsing":"0","available":"..."}}
  POST /v1/transfer/money/send/contact?token=T&lang=fr
                                                   form data=[{"prefix","phone","amount","client_transaction_id","notify_url"}]
       -> {"code":0,"message":"OPERATION_SUCCES","data":[[{transfer..., "transaction_id","lot","code":0,"status":"success",...}]]}

It keeps what it is told, in memory: the tokens it issued, the contacts added, the transfers made.
It holds no money: the balance is 0 until a test sets it (POST /stub/balance); each accepted transfer
is taken off it, and a transfer larger than the balance, or to a contact never added, is refused.
Every reply is HTTP 200 with a JSON body; "code" is 0 on success, otherwise one of this stub's own codes:
  417 MINIMUM_REQUIRED_FIELDS, 701 INVALID_CREDENTIALS, 706 INVALID_TOKEN, 723 CONTACT_NOT_FOUND,
  602 INSUFFICIENT_BALANCE, 609 DUPLICATE_TRANSACTION, 608 INVALID_AMOUNT.
A request that is refused changes nothing.

Stub-only endpoints, for tests:
  POST /stub/balance   body {"amount": "5000"} (JSON) or amount=5000 (form): sets the available balance
  GET  /stub/etat      everything recorded: {"balance", "contacts", "transferts", "tokens"}
  POST /stub/reset     forgets everything (balance back to 0)

Usage: python3 stubs/cinetpay_transfert_stub.py PORT [--apikey KEY --password PASS]
Listens on 127.0.0.1:PORT. With --apikey/--password only that pair logs in; without, any non-empty pair does.
"""
import argparse
import json
import threading
import uuid
from decimal import Decimal, InvalidOperation
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

SUCCES = "OPERATION_SUCCES"


class Etat:
    def __init__(self):
        self.verrou = threading.Lock()
        self.reset()

    def reset(self):
        self.balance = Decimal("0")
        self.tokens = set()
        self.contacts = {}      # (prefix, phone) -> contact
        self.transferts = []


ETAT = Etat()
IDENTIFIANTS = {}


def texte(valeur):
    return "" if valeur is None else str(valeur).strip()


def montant_texte(valeur):
    return "{:f}".format(valeur.normalize()) if valeur != 0 else "0"


def erreur(code, message, description=""):
    return {"code": code, "message": message, "description": description or message}


class Gestionnaire(BaseHTTPRequestHandler):
    # Une connexion par requete : les appelants ne ferment pas toujours leurs reponses.
    protocol_version = "HTTP/1.0"

    def log_message(self, fmt, *args):
        pass

    # ---- lecture de la requete
    def _corps(self):
        longueur = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(longueur).decode("utf-8") if longueur else ""

    def _formulaire(self, corps):
        return {cle: valeurs[0] for cle, valeurs in parse_qs(corps, keep_blank_values=True).items()}

    def _reponse(self, objet, statut=200):
        donnees = json.dumps(objet).encode("utf-8")
        self.send_response(statut)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(donnees)))
        self.send_header("Connection", "close")
        self.end_headers()
        self.wfile.write(donnees)

    def _jeton_valide(self, requete):
        return texte(requete.get("token", [""])[0]) in ETAT.tokens

    # ---- routes
    def do_GET(self):
        url = urlsplit(self.path)
        requete = parse_qs(url.query)
        with ETAT.verrou:
            if url.path == "/v1/transfer/check/balance":
                if not self._jeton_valide(requete):
                    return self._reponse(erreur(706, "INVALID_TOKEN"))
                solde = montant_texte(ETAT.balance)
                return self._reponse({"code": 0, "message": SUCCES, "description": "Solde du compte de transfert",
                                      "data": {"amount": solde, "inUsing": "0", "available": solde}})
            if url.path == "/stub/etat":
                return self._reponse(self._etat())
        self._reponse(erreur(404, "NOT_FOUND"), 404)

    def do_POST(self):
        url = urlsplit(self.path)
        requete = parse_qs(url.query)
        corps = self._corps()
        with ETAT.verrou:
            if url.path == "/v1/auth/login":
                return self._reponse(self._login(self._formulaire(corps)))
            if url.path == "/v1/transfer/contact":
                if not self._jeton_valide(requete):
                    return self._reponse(erreur(706, "INVALID_TOKEN"))
                return self._reponse(self._contacts(self._liste(corps)))
            if url.path == "/v1/transfer/money/send/contact":
                if not self._jeton_valide(requete):
                    return self._reponse(erreur(706, "INVALID_TOKEN"))
                return self._reponse(self._transferts(self._liste(corps)))
            if url.path == "/stub/balance":
                return self._reponse(self._fixer_solde(corps))
            if url.path == "/stub/reset":
                ETAT.reset()
                return self._reponse(self._etat())
        self._reponse(erreur(404, "NOT_FOUND"), 404)

    # ---- traitements
    def _liste(self, corps):
        try:
            liste = json.loads(self._formulaire(corps).get("data", ""))
        except ValueError:
            return None
        return liste if isinstance(liste, list) and all(isinstance(e, dict) for e in liste) else None

    def _login(self, formulaire):
        apikey, password = texte(formulaire.get("apikey")), texte(formulaire.get("password"))
        if not apikey or not password:
            return erreur(417, "MINIMUM_REQUIRED_FIELDS", "apikey et password sont obligatoires")
        if IDENTIFIANTS and (apikey, password) != (IDENTIFIANTS["apikey"], IDENTIFIANTS["password"]):
            return erreur(701, "INVALID_CREDENTIALS")
        jeton = uuid.uuid4().hex
        ETAT.tokens.add(jeton)
        return {"code": 0, "message": SUCCES, "description": "Authentification reussie", "data": {"token": jeton}}

    def _contacts(self, liste):
        if not liste:
            return erreur(417, "MINIMUM_REQUIRED_FIELDS", "data doit etre une liste de contacts")
        for contact in liste:
            if not texte(contact.get("prefix")) or not texte(contact.get("phone")):
                return erreur(417, "MINIMUM_REQUIRED_FIELDS", "prefix et phone sont obligatoires pour chaque contact")
        lot = uuid.uuid4().hex[:12]
        retour = []
        for contact in liste:
            enregistre = {cle: texte(contact.get(cle)) for cle in ("prefix", "phone", "name", "surname", "email")}
            ETAT.contacts[(enregistre["prefix"], enregistre["phone"])] = enregistre
            retour.append(dict(enregistre, code=0, status="success", lot=lot))
        return {"code": 0, "message": SUCCES, "description": "Contacts enregistres", "data": [retour]}

    def _transferts(self, liste):
        if not liste:
            return erreur(417, "MINIMUM_REQUIRED_FIELDS", "data doit etre une liste de transferts")
        total = Decimal("0")
        vus = {t["client_transaction_id"] for t in ETAT.transferts if t["client_transaction_id"]}
        montants = []
        for ordre in liste:
            prefix, phone = texte(ordre.get("prefix")), texte(ordre.get("phone"))
            if not prefix or not phone or not texte(ordre.get("amount")):
                return erreur(417, "MINIMUM_REQUIRED_FIELDS", "prefix, phone et amount sont obligatoires")
            try:
                montant = Decimal(texte(ordre.get("amount")).replace(",", "."))
            except InvalidOperation:
                return erreur(608, "INVALID_AMOUNT", "montant illisible : " + texte(ordre.get("amount")))
            if not montant.is_finite() or montant <= 0:
                return erreur(608, "INVALID_AMOUNT", "le montant doit etre positif")
            if (prefix, phone) not in ETAT.contacts:
                return erreur(723, "CONTACT_NOT_FOUND", "contact inconnu : " + prefix + phone)
            client_id = texte(ordre.get("client_transaction_id"))
            if client_id and client_id in vus:
                return erreur(609, "DUPLICATE_TRANSACTION", "client_transaction_id deja utilise : " + client_id)
            vus.add(client_id)
            montants.append(montant)
            total += montant
        if total > ETAT.balance:
            return erreur(602, "INSUFFICIENT_BALANCE", "solde disponible : " + montant_texte(ETAT.balance))
        lot = uuid.uuid4().hex[:12]
        retour = []
        for ordre, montant in zip(liste, montants):
            transfert = {
                "prefix": texte(ordre.get("prefix")), "phone": texte(ordre.get("phone")), "amount": montant_texte(montant),
                "client_transaction_id": texte(ordre.get("client_transaction_id")), "notify_url": texte(ordre.get("notify_url")),
                "transaction_id": uuid.uuid4().hex[:20].upper(), "lot": lot,
            }
            ETAT.transferts.append(transfert)
            retour.append(dict(transfert, code=0, status="success", treatment_status="VAL", sending_status="CONFIRM"))
        ETAT.balance -= total
        return {"code": 0, "message": SUCCES, "description": "Transferts enregistres", "data": [retour]}

    def _fixer_solde(self, corps):
        try:
            valeur = json.loads(corps).get("amount") if corps.strip().startswith("{") else self._formulaire(corps).get("amount")
            montant = Decimal(texte(valeur).replace(",", "."))
        except (ValueError, InvalidOperation, AttributeError):
            return erreur(608, "INVALID_AMOUNT")
        if not montant.is_finite() or montant < 0:
            return erreur(608, "INVALID_AMOUNT")
        ETAT.balance = montant
        return self._etat()

    def _etat(self):
        return {"code": 0, "message": SUCCES, "balance": montant_texte(ETAT.balance),
                "contacts": list(ETAT.contacts.values()), "transferts": ETAT.transferts, "tokens": len(ETAT.tokens)}


def main():
    analyse = argparse.ArgumentParser(description="Stand-in for the CinetPay transfer API")
    analyse.add_argument("port", type=int)
    analyse.add_argument("--apikey")
    analyse.add_argument("--password")
    arguments = analyse.parse_args()
    if arguments.apikey or arguments.password:
        IDENTIFIANTS.update(apikey=arguments.apikey or "", password=arguments.password or "")
    serveur = ThreadingHTTPServer(("127.0.0.1", arguments.port), Gestionnaire)
    print("cinetpay transfert stub listening on http://127.0.0.1:%d" % arguments.port, flush=True)
    try:
        serveur.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        serveur.server_close()


if __name__ == "__main__":
    main()
